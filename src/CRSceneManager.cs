/*
 * Switches scenes in steps: downloads the target scene's asset bundle from the asset server, loads
 * the empty SceneDefault, loads the target scene asynchronously, frees cached assets, and then
 * attaches the scene's controller component to a new GameObject. The static isLoadingScene flag
 * blocks a new switch until the coroutine chain finishes or the download fails. Loading progress
 * is reported to UI_carLoading along the way.
 */
using UnityEngine;
using System.Collections;

public class CRSceneManager : MonoBehaviour
{

	public static CRSceneManager instance;
	
	public static CRSceneType currSceneType;
	public static CRSceneBase currScene;
	
	public static bool isLoadingScene = false;
	

	private AssetBundle currSceneAsset;
	private bool sceneDownloadFailed = false;


	private void Awake()
	{
		if ( instance != null )
		{
			Debuger.LogError( this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject );
		}
		
		instance = this;				
		Debuger.Log( "CRSceneManager start" );
	}

	public void ChangeScene( CRSceneType scene )
	{		
		string sceneName = getSceneNameByType( scene );
		ChangeScene(sceneName, scene);
	}

	public void ChangeScene( string sceneName, CRSceneType type )
	{
		Debuger.Log( "##====================>changeto=" + sceneName );
		Debuger.Log( "##====================>changeto=" + isLoadingScene );
		// The "mainReturn" event is removed before the busy check, so it is removed even when this
		// request is ignored.
		Messenger.eventTable.Remove( "mainReturn" );
		if (isLoadingScene)
		{
			// A switch requested during a load is dropped, not queued.
			return;
		}
		isLoadingScene = true;

		CRUIManager.HideAllUI();
		currSceneType = type;
		
		UI_carLoading.SetPro( 0 );
		 
		UI_ToolTip.Hide();
		// Resets any slowdown or pause from the previous scene so the coroutines and the new scene
		// run at normal speed.
		Time.timeScale = 1;

		StartCoroutine( DownLoadProgress( sceneName ) );
		
	}
		 
		
	IEnumerator DownLoadProgress( string sceneName )
	{		
		Debuger.Log( "****Start ChangeScene To:" + sceneName );
		yield return StartCoroutine( DownLoadScene( sceneName  ) ); //wait for the scene asset download 
		// A failed download clears the busy flag and stops, leaving the current scene in place.
		if (sceneDownloadFailed)
		{
			isLoadingScene = false;
			yield break;
		}
		yield return StartCoroutine( LoadLevelAsync( sceneName ) );//when scene download is complete,load the scene data
		

		isLoadingScene = false;

		Debuger.Log( "****End ChangeScene To:" + sceneName );		
		
		// Runs after the busy flag is cleared, so a scene controller may request another switch
		// during its own setup.
		SceneInit(sceneName);
		yield return 0;
		yield return 0;

		Debuger.Log( "****Scene Load OK" );
	}
	

	IEnumerator DownLoadScene(string name)
	{
		int ver = CRDownLoadManager.getVerions(name);
		
		WWW scene = new WWW(CRDownLoadManager.assetServerPath + "scenes/" + name + ".unity3d");
		// Reset for each download, so DownLoadProgress only sees the result of the latest
		// download.
		sceneDownloadFailed = false;

		while (!scene.isDone)
		{
			// The download fills the first 80% of the progress bar, and LoadLevelAsync fills the
			// rest.
			UI_carLoading.SetPro(scene.progress * 0.8f);
			yield return 0;
		}
		UI_carLoading.SetPro( 30 );
		if (scene.error != null)
		{
			Debuger.LogError("error--DownLoadScene->" + scene.error);
			sceneDownloadFailed = true;
		}
		else
		{
			currSceneAsset = scene.assetBundle;	
		}
	}
	
	IEnumerator LoadLevelAsync(string sceneName)
	{
		//reload the default scene,to remove the data without use
		if (!Application.CanStreamedLevelBeLoaded("SceneDefault")) {
			// The bundle is fetched only so that SceneDefault becomes loadable by name.
			WWW defaultScene = new WWW(CRDownLoadManager.assetServerPath + "scenes/SceneDefault.unity3d");
			yield return defaultScene;
			AssetBundle asset = defaultScene.assetBundle;
		}
		// Loading the empty scene first unloads the previous scene's objects before the target
		// scene loads.
		Application.LoadLevel("SceneDefault");
		AsyncOperation async= Application.LoadLevelAsync( sceneName );
		while (!async.isDone )
		{
			UI_carLoading.SetPro( 0.8f+ async.progress*0.2f );
			yield return 0;
		}
		UI_carLoading.SetPro( 100 );
		yield return new WaitForSeconds( 0.1f);
		//unload the scene asset bundle
		if (currSceneAsset != null)
		{
			// Passing false frees the bundle's data but keeps objects already loaded from it
			// alive.
			currSceneAsset.Unload( false );
		}
		currSceneAsset = null;
		//GC the no use asset
		CRDownLoadManager.RemoveAllAssetsByType( DownLoadType.DT_Tyre );
		CRDownLoadManager.RemoveAllAssetsByType( DownLoadType.DT_Wheel );
		CRDownLoadManager.RemoveAllAssetsByType( DownLoadType.DT_WeiYi );
		CRDownLoadManager.RemoveAllAssetsByType( DownLoadType.DT_Car );
		
		yield return Resources.UnloadUnusedAssets();
		
		System.GC.Collect();
	}
		 

	private void SceneInit( string sceneName )
	{
		CRVoiceManager.SetVoiceConfig();

		// Each load creates a new GameObject for the scene controller, and currScene points to
		// that component.
		GameObject g = new GameObject( "AASceneManager" );

	     System.Type t = getSceneClassByID( currSceneType );

		 // CST_Race and CST_None have no name in getSceneNameByType, and CST_None maps to a null
		 // type here, so AddComponent gets null.
		 currScene = (CRSceneBase)g.AddComponent(t);
	}
	 // add new scene type : So you need to add it in this switch.

	 private string getSceneNameByType( CRSceneType t )
	{
		switch ( t )
		{
			case CRSceneType.CST_Garage:
				return "Garage";
			
			case CRSceneType.CST_Guide:
				return "Garage";
			
			case CRSceneType.CST_Park:
				return "Park";
			default:
				return string.Empty;
		}
	}
	
	private System.Type getSceneClassByID( CRSceneType t )
	{
		System.Type tt = null;
		switch ( t )
		{
			case CRSceneType.CST_Garage:
				tt = typeof( CRSceneGarage );
				break;
			// Guide gets its own controller class even though getSceneNameByType loads the Garage
			// scene for it.
			case CRSceneType.CST_Guide:
				tt = typeof( CRSceneGuide );
				break;
			case CRSceneType.CST_Park:
				tt = typeof( CRScenePark );
				break;		
			case CRSceneType.CST_Race:
				tt = typeof( CRSceneRace );
				break;
		}
		return tt;
	}

}
