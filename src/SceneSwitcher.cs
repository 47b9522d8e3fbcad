/*
 * Saves and restores the arrangement of placed objects for the current level. Each level has its
 * own JSON file in persistentDataPath, and LoadScene moves to another level. On Awake it restores
 * saved objects by cloning same-named Object-tagged objects into same-named Zone-tagged parents,
 * and if any load succeeds it shows the scene menu a second later. State is saved before switching
 * levels, on pause and on quit.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class SceneSwitcher : MonoBehaviour
{
	public GameObject loader;

	public GameObject objectsZone;

	private string nextLevel;

	private string currentLevelName;

	private GameObject sceneMenu;

	/// <summary>
	/// Name lookup tables filled only during LoadLevelState and emptied afterwards, so the name
	/// lookups find nothing outside loading.
	/// </summary>
	private GameObject[] sceneObjects;

	private GameObject[] sceneZones;

	private GameObject shop;

	public SceneSwitcher()
	{
	}

	public virtual void Awake()
	{
		currentLevelName = Application.loadedLevelName.ToLower();
		sceneMenu = GameObject.FindWithTag("SceneMenu");
		if (LoadLevelState()) Invoke("ShowSceneMenu", 1.0f);
	}

	public virtual void ShowSceneMenu()
	{
		if (sceneMenu) sceneMenu.SetActive(true);
	}

	public virtual void LoadScene(string name)
	{
		// The comparison is case-insensitive because currentLevelName is stored lowercased.
		if (name.ToLower() != currentLevelName)
		{
			loader.SetActive(true);
			nextLevel = name;
			// The current level is saved before leaving, and the load runs one second later, after
			// the loader object has been shown.
			SaveLevelState();
			Invoke("LoadLevel", 1.0f);
			if (nextLevel != name) LoadLevel();
		}
	}

	private void LoadLevel()
	{
		Application.LoadLevel(nextLevel);
	}

	/// <summary>
	/// Example: a level named Fire maps to fire.dat in persistentDataPath.
	/// </summary>
	public virtual string LevelFilePath()
	{
		return Path.Combine(Application.persistentDataPath, currentLevelName + ".dat");
	}

	public virtual void SaveLevelState()
	{
		try
		{
			JSONObject jsonRoot = new JSONObject(JSONObject.Type.OBJECT);
			jsonRoot.AddField("version", 1f);
			JSONObject jsonObjects = new JSONObject(JSONObject.Type.ARRAY);
			jsonRoot.AddField("objects", jsonObjects);
			GameObject[] objects = GameObject.FindGameObjectsWithTag("Object");
			int i;
			for (i = 0; i < objects.Length; i++)
			{
				GameObject obj = objects[i];
				Transform parent = obj.transform.parent;
				// Only objects whose parent's parent is objectsZone are saved, that is, objects
				// placed inside a zone under it; p stores that zone's name.
				if (parent.parent && parent.parent == objectsZone.transform)
				{
					JSONObject objData = new JSONObject(JSONObject.Type.OBJECT);
					objData.AddField("n", obj.name);
					objData.AddField("x", obj.transform.localPosition.x);
					objData.AddField("y", obj.transform.localPosition.y);
					objData.AddField("z", obj.renderer.sortingOrder);
					objData.AddField("sx", obj.transform.localScale.x);
					objData.AddField("sy", obj.transform.localScale.y);
					// Stores only the z component of the rotation quaternion, taken with w >= 0,
					// not an angle; loading rebuilds w from it.
					objData.AddField("r", obj.transform.rotation.w < 0 ? -obj.transform.rotation.z : obj.transform.rotation.z);
					objData.AddField("p", parent.gameObject.name);
					jsonObjects.Add(objData);
				}
			}

			string saveString = jsonRoot.Print(false);
			// CreateText replaces any earlier file. Any exception in building or writing the save
			// is logged, and the save is dropped.
			StreamWriter sw = File.CreateText(LevelFilePath());
			sw.Write(saveString);
			sw.Close();
		}
		 catch (Exception) 
		{
			Debug.LogError("Cant save level state");
		}
	}

	public virtual bool LoadLevelState()
	{
		bool result = false;
		string filePath = LevelFilePath();
		if (File.Exists(filePath))
		{
			try
			{
				StreamReader file = File.OpenText(filePath);
				string saveString = file.ReadToEnd();
				file.Close();
				sceneObjects = GameObject.FindGameObjectsWithTag("Object");
				sceneZones = GameObject.FindGameObjectsWithTag("Zone");
				// Becomes true once any entry's CreateObject returns without throwing, even if it
				// found no matching object or zone. An entry that throws is logged and skipped, so
				// the remaining entries still load.
				JSONObject jsonRoot = new JSONObject(saveString, -2, false, false);
				System.Collections.Generic.List<JSONObject> objectsArray = jsonRoot["objects"].list;
				int i;
				for (i = 0; i < objectsArray.Count; i++)
				{
					try
					{
						CreateObject(objectsArray[i]);
						result = true;
					}
					 catch (Exception) 
					{
						Debug.LogError("Cant create object for json:" + objectsArray[i].Print(true));
					}
				}
			}
			 catch (Exception) 
			{
				Debug.LogError("Cant load objects from json");
			}

			// Clearing the lookup arrays drops the references to scene objects after loading,
			// whether it succeeded or failed.
			sceneObjects = new GameObject[0];
			sceneZones = new GameObject[0];
		}

		return result;
	}

	/// <summary>
	/// Linear search that returns the first object with the exact name; duplicates after the first
	/// are never returned.
	/// </summary>
	public virtual GameObject GetObjectNamed(string name)
	{
		if (sceneObjects == null) return null;
		int i;
		for (i = 0; i < sceneObjects.Length; i++)
		{
			GameObject obj = sceneObjects[i];
			if (obj.name == name) return obj;
		}

		return null;
	}

	public virtual GameObject GetZoneNamed(string name)
	{
		if (sceneZones == null) return null;
		int i;
		for (i = 0; i < sceneZones.Length; i++)
		{
			if (sceneZones[i].name == name) return sceneZones[i];
		}

		return null;
	}

	/// <summary>
	/// Entries whose n or p names no current object or zone are skipped silently.
	/// </summary>
	public virtual void CreateObject(JSONObject objectData)
	{
		GameObject prefab = GetObjectNamed(objectData["n"].str);
		GameObject zone = GetZoneNamed(objectData["p"].str);
		if (prefab && zone)
		{
			Vector3 pos = new Vector3(objectData["x"].n, objectData["y"].n, 0);
			GameObject obj = (GameObject) Instantiate(prefab, pos, Quaternion.identity);
			// Instantiate appends "(Clone)" to the name, so the name is reset to keep it matching
			// on the next save and load.
			obj.name = prefab.name;
			obj.transform.parent = zone.transform;
			obj.transform.localPosition = pos;
			Vector3 localScale = obj.transform.localScale;
			localScale.x = objectData["sx"].n;
			localScale.y = objectData["sy"].n;
			obj.transform.localScale = localScale;
			// The object was created with the identity rotation, so x and y are 0, and w is
			// rebuilt as √(1 − z²). Example: r = 0.7071 gives w ≈ 0.7071, a 90° turn about z.
			float rotZ = objectData["r"].n;
			Quaternion rotation = obj.transform.rotation;
			rotation.z = rotZ;
			rotation.w = Mathf.Sqrt(1 - rotZ*rotZ);
			obj.transform.rotation = rotation;
			// The sorting order was saved as a number and is cast back to int.
			obj.renderer.sortingOrder = (int) objectData["z"].n;
			obj.renderer.sortingLayerName = "Objects";
		}
	}

	/// <summary>
	/// Saves only when the app goes into pause, not when it resumes.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) SaveLevelState();
	}

	public virtual void OnApplicationQuit()
	{
		SaveLevelState();
	}
}
