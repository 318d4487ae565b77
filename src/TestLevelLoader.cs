/*
 * On Awake, hides and then destroys the scene's level object and, at the end of the frame, opens
 * the Level activity on level key 0. If jsonFile is set, the Resources asset
 * Config/TestLevels/<jsonFile> is first parsed as a Level and written to key 0 of the level config
 * store.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zi;
using Zi.ActivityStack;
using FullSerializer;

public class TestLevelLoader : MonoBehaviour {
	public string jsonFile = "0001-default";
	public GameObject level;
	public bool isActivityLevel;

	void Awake () {
		level.SetActive(false);
		StartCoroutine(ShowLevel());
	}

	IEnumerator ShowLevel () {
		Destroy(level);
		
		yield return new WaitForEndOfFrame();
		
		if (!string.IsNullOrEmpty(jsonFile)) {
			TextAsset asset = (TextAsset)Resources.Load("Config/TestLevels/" + jsonFile);
			string json = asset.text;			
			Level levelTest = Json.Parse<Level>(json);
			LevelConfigStore levelConfigStore = (LevelConfigStore)App.stores["config/levels"];
			Dictionary<int, Level> configDic = levelConfigStore.data;
			// Overwrites any level already stored at key 0.
			configDic[0] = levelTest;
		}
			
		fsData props = fsData.CreateDictionary ();
		props.AsDictionary ["level"] = new fsData (0);
		if (isActivityLevel) 
			props.AsDictionary ["activityLevel"] = new fsData (isActivityLevel);
		ActivityActionsCreator.Push ("Level", props);
	}
}
