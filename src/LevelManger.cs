/*
 * Loads scenes by name, build index or the active one, and maps build indices to zones of ten
 * levels starting at index 1.
 */
using UnityEngine.SceneManagement;

public class LevelManger {

	// Levels start at build index 1, after the "Start" menu, and each zone holds this many.
	const int LEVELS_PER_ZONE = 10;

	public static void LoadLevel(string name){
		SceneManager.LoadScene(name);
	}

	public static void LoadLevelNum(int buildIndex){
		SceneManager.LoadScene(buildIndex);
	}

	public static void LoadCurrentScene(){
		SceneManager.LoadScene(GetSceneNumber());
	}

	public static int GetSceneNumber(){
		return SceneManager.GetActiveScene().buildIndex;
	}

	public static int GetCurrentZoneNum(){
		// Indices 1 to 10 give zone 1; 11 gives 2.
		return (GetSceneNumber() - 1) / LEVELS_PER_ZONE + 1;
	}

	public static bool IsLevelAvail(){
		return GetSceneNumber() + 1 < SceneManager.sceneCountInBuildSettings;
	}

	public static bool IsZoneAvail(){
		// Zone 1 asks whether index 11, the next zone's first level, exists.
		return GetCurrentZoneNum() * LEVELS_PER_ZONE + 1 < SceneManager.sceneCountInBuildSettings;
	}
}
