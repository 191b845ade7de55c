using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System;

/// <summary>
/// deals with serialization and deserialization of the jobsite into JSON format
/// Implements Singleton pattern
/// </summary>
public class SceneSerializer : MonoBehaviour
{
    private const string TYPE = "ClassType";
    private static SceneSerializer mInstance;
    public static SceneSerializer Instance { get { return mInstance; } }

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Entry point for serialization
    /// </summary>
    public void Serialize(string aSceneName)
    {
        if ((aSceneName == "") || (aSceneName == null))
        {
            return;
        }
        string settingsJson = JsonMapper.ToJson(SettingsManager.Instance.CurrentSettings);
        // find all gameobjects with the Basic Object Logic component
        BasicObjectLogic[] allGameObjects = FindObjectsOfType(typeof(BasicObjectLogic)) as BasicObjectLogic[];
        List<string> jsonList = new List<string>();
        jsonList.Add(settingsJson);

        // convert each gameObjects settings into a json string
        foreach (BasicObjectLogic anObj in allGameObjects)
        {
            string settingsStr = JsonMapper.ToJson(anObj.Settings);
            jsonList.Add(settingsStr);
        }
        // put all the json strings into an array

        string finalJsonData = JsonMapper.ToJson(jsonList.ToArray());
        StartCoroutine(SendToServer(aSceneName, finalJsonData));
    }

    /// <summary>
    /// POST request
    /// </summary>
    IEnumerator SendToServer(string aSceneName, string aData)
    {
        
        byte[] bytes = Encoding.UTF8.GetBytes(aData);
        WWWForm form = new WWWForm();
        form.AddField("scenedata", Convert.ToBase64String(bytes));
        form.AddField("scenename", aSceneName);
        WWW call = new WWW("http://localhost:8080/liftplantest/scenesave.php", form);
        yield return call;
    }

    /// <summary>
    /// Second entry point for deserialization
    /// </summary>
    public void Deserialize(string aData)
    {
        StartCoroutine(LoadOnServer(aData));
    }

    /// <summary>
    /// Call to server for the desigated scene loading
    /// </summary>
    IEnumerator LoadOnServer(string aData)
    {
        WWWForm form = new WWWForm();
        form.AddField("scenename", aData);

        WWW call = new WWW("http://localhost:8080/liftplantest/sceneload.php", form);
        yield return call;
        if (call.error != null)
        {
            Debug.Log(call.error);
            yield break;
        }
        // decode the file
        string jsonData = Encoding.UTF8.GetString(Convert.FromBase64String(call.text));

        DoDeserialization(jsonData);
    }

    /// <summary>
    /// Deserializes the json data and loads all the appropriate assests
    /// </summary>
    private void DoDeserialization(string aData)
    {
        string[] itemDataArray;

        try
        {
            itemDataArray = JsonMapper.ToObject<string[]>(aData);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return;
        }

        DestroyCurrentJobsite();

        //extract the appSettings
        Settings appSettings = JsonMapper.ToObject<Settings>(itemDataArray[0]);
        SettingsManager.Instance.ChangeSettings(appSettings);

        // fill list with corresponding parameterized settings classes
        List<BaseObjectSettingsParameter> settingsBatch = new List<BaseObjectSettingsParameter>();
        for (int i = 1; i < itemDataArray.Length; i++)
        {
            string itemJson = itemDataArray[i];
            Type itemType = Type.GetType(JsonUtil.GetTokenValue(TYPE, itemJson));
            if (itemType == null || !typeof(BaseObjectSettingsParameter).IsAssignableFrom(itemType))
            {
                Debug.Log("Skipping scene item with unsupported type");
                continue;
            }
            BaseObjectSettingsParameter newObjSetting = (JsonUtil.DynamicToObject(itemType, itemJson)) as BaseObjectSettingsParameter;
            settingsBatch.Add(newObjSetting);
        }


        List<AbstractCommand> commands = new List<AbstractCommand>();
        settingsBatch.ForEach(delegate (BaseObjectSettingsParameter objSettings)
        {
            AddObjectCommand addObj = new AddObjectCommand(objSettings);
            commands.Add(addObj);
        });

        List<CustomAssetInfos> batch = BuildAssetBatch(settingsBatch);
        AssetLoader.Instance.LoadAssetBatch(batch, delegate ()
        {
            Commander.Instance.ExecuteCommandList(commands);

            // we do not want the user to undo the deserialization
            Commander.Instance.ClearCommands();
        });
    }

    /// <summary>
    /// Handles custom items. If we don't find a match for new custom URLS, add to the asset batch to be loaded
    /// </summary>
    private List<CustomAssetInfos> BuildAssetBatch(List<BaseObjectSettingsParameter> aCommandList)
    {
        List<CustomAssetInfos> assetBatch = new List<CustomAssetInfos>();

        // find all custom commands
        aCommandList.FindAll(delegate (BaseObjectSettingsParameter obj)
        {
            return obj is CustomSettingsParameter;
        }).ForEach(delegate (BaseObjectSettingsParameter objSettings)
        {
            var settings = objSettings as CustomSettingsParameter;
            string objURL = settings.URL;

            // if we don't have a match for a custom URL
            // add to the asset batch to be loaded

            if (assetBatch.Find(delegate (CustomAssetInfos info) { return info.URL == objURL; }) == null)
            {
                CustomAssetInfos infos = new CustomAssetInfos();
                infos.URL = objURL;
                infos.Version = settings.Version;
                assetBatch.Add(infos);
            }
        });

        return assetBatch;
    }

    /// <summary>
    /// Helper method for destroying all children of the jobsite
    /// </summary>
    private void DestroyCurrentJobsite()
    {
        // destroy all children of jobsite
        Transform jobsiteTrans = Jobsite.Instance.FindGameObjectInJobSite("Jobsite").transform;
        for (int i = jobsiteTrans.childCount - 1; i >= 0; i--)
        {
            Destroy(jobsiteTrans.GetChild(i).gameObject);
        }
    }
}

public class CustomAssetInfos
{
    public string URL;
    public int Version;
}
