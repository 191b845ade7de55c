/*
 * Creates a scene object from BaseObjectSettingsParameter through LiftObjectFactory and tags it
 * from its settings. When the factory returns null for custom settings, the command subscribes to
 * AssetLoader's bundle event. It instantiates the bundle's main asset once the bundle with the
 * matching URL arrives, then attaches crane or custom logic. Undo destroys whichever object was
 * created.
 */
using UnityEngine;

public class AddObjectCommand : AbstractCommand
{
    private BaseObjectSettingsParameter mSettings;
    private GameObject mAddedObject;

    public AddObjectCommand(AbstractParameter aObjectSettings)
        : base(aObjectSettings)
    {
        mSettings = aObjectSettings as BaseObjectSettingsParameter;
    }

    public override void Execute()
    {
        base.Execute();
        mAddedObject = LiftObjectFactory.Instance.CreateObject(mSettings);
        // add text tag
        if (mAddedObject != null && mSettings.Parent == "Jobsite" && mSettings.Type == "Text")
        {
            mAddedObject.tag = "Text";
        }

        // This tag is assigned after the "Text" tag, so an ignored-collision text object ends up
        // tagged "IgnoreCollisions".
        if(mAddedObject != null && mSettings.IgnoreCollisions)
        {
            mAddedObject.tag = "IgnoreCollisions";
        }

        // load custom object
        else if (mAddedObject == null && mSettings as CustomSettingsParameter != null)
        {
            AssetLoader.Instance.OnAssetBundleLoaded += OnBundleLoaded;
        }
    }

    private void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        CustomSettingsParameter settings = (CustomSettingsParameter)mSettings;
        // Events for other bundles are ignored; the handler unsubscribes only after its own URL,
        // so each command instantiates one bundle.
        if (aURL != settings.URL)
        {
            return;
        }

        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded;
        mAddedObject = Instantiate(aBundle.mainAsset) as GameObject;

        // Crane settings get CraneObjectLogic; every other custom setting gets CustomObjectLogic,
        // and both receive the same settings object.
        if (mSettings as CraneSettingParameter != null)
        {
            mAddedObject.AddComponent<CraneObjectLogic>().Settings = mSettings;
        }
        else
        {
            mAddedObject.AddComponent<CustomObjectLogic>().Settings = mSettings;
        }
    }

    public override void Undo()
    {
        base.Undo();
        Destroy(mAddedObject);
        mAddedObject = null;
    }
}
