/*
 * Loads skyboxes, frog skins, music and terrains from asset bundle files and stores the loaded
 * assets in GameEngine and BgmPlayer. Each loader is a coroutine that sets loading to true, frees
 * the bundle held in its slot of assetBundles, fetches the file with WWW and stores the bundle's
 * asset. It then clears loading. The slots are 0 for terrains, 1 for music and 2 for skyboxes, and
 * the caller picks the frog skin slot. ClearAssetBundle frees slots by name.
 */
using UnityEngine;
using System.Collections;

public class Optimizer : MonoBehaviour {
	/// <summary>
	/// Slots 4 to 7 are the range that ClearAssetBundle("Skin") frees, and slot 3 is freed only by
	/// "all".
	/// </summary>
	private AssetBundle[] assetBundles = new AssetBundle[8];
	private WWW download;
	private AssetBundle assetBundle;
	private string _filePath;
	private GameEngine _gameEngine;
	private BgmPlayer _bgmPlayer;
	/// <summary>
	/// Shared by every loader, so callers can poll it to wait until a load coroutine has finished.
	/// </summary>
	[HideInInspector] public bool loading;
	private bool loadingSub;
	
	// Use this for initialization
	void Start () {
		loading = false;
		loadingSub = false;
		_gameEngine = GetComponent(typeof(GameEngine)) as GameEngine;
		_bgmPlayer = GetComponent(typeof(BgmPlayer)) as BgmPlayer;
		
		// The editor reads bundles from a folder beside the project's Assets directory, and builds
		// read them from Raw under the data path.
		if(Application.isEditor){
			_filePath = "file://" + Application.dataPath + "/../iPhoneStreamingAssets/";
		}else{
			_filePath = "file://" + Application.dataPath + "/Raw/";
		}
	}
	
	/// <summary>
	/// Loads Skin.unity3d and logs the object count, then each object's name and type.
	/// </summary>
	IEnumerator Test()
	{
		string _url = "Skin.unity3d";
		
		download = new WWW(_filePath + _url);
		yield return download;
		
		if(download.error == null){
			assetBundle = download.assetBundle;
			if(assetBundle != null){
				var go = assetBundle.LoadAll();
				Debug.Log("assetBundle " + go.Length);
				for(int i=0;i < go.Length;i++){
					Debug.Log("assetBundle " + go[i].name + " , " + go[i].GetType());
				}
			}
		}
		download.Dispose();
		download = null;
	}
	
	public IEnumerator LoadSkyBoxe(int id)
	{
		loading = true;
		// Unload(true) also frees the assets that were loaded from the old bundle.
		if(assetBundles[2] != null){
			assetBundles[2].Unload(true);
			assetBundles[2] = null;
		}
		
		string _url = "SkyBox/";
		// An id outside 0–4 leaves the name empty and requests "SkyBox/.unity3d". Unlike the other
		// loaders, this one has no cache check, so it always downloads.
		switch(id){
		case 0:
			_url += "japan";
			break;
		case 1:
			_url += "Paris";
			break;
		case 2:
			_url += "newyork";
			break;
		case 3:
			_url += "london";
			break;
		case 4:
			_url += "korea";
			break;
		}
		_url += ".unity3d";
		
		download = new WWW(_filePath + _url);
		yield return download;
		
		if(download.error == null){
			assetBundles[2] = download.assetBundle;
			if(assetBundles[2] != null){
				_gameEngine.skyBoxes[id] = assetBundles[2].mainAsset as Material;
			}
		}
		download.Dispose();
		download = null;
		loading = false;
	}
	
	public IEnumerator LoadFrogSkin(int slot, int _frogModel, int _frogSkin)
	{
		loading = true;
		// The slot is emptied before the cache check, so it ends empty even when the skin is
		// already cached and no download happens.
		if(assetBundles[slot] != null){
			assetBundles[slot].Unload(true);
			assetBundles[slot] = null;
		}
		
		string frog = "";
		switch(_frogModel){
		case 0:
			frog = "A";
			break;
		case 1:
			frog = "B";
			break;
		case 2:
			frog = "C";
			break;
		}
		//--------------
		string _url = "frog_" + frog + (_frogSkin + 1) + ".unity3d";
		if(GameInfo.osVersion == 1) {
			_url = "Skin/" + _url;
		} else {
			_url = "SkinLite/" + _url;
		}
		
		if(_gameEngine.frogSkins[_frogModel].skin[_frogSkin] == null) {
		
			download = new WWW(_filePath + _url);
			yield return download;
			
			if(download.error == null){
				assetBundles[slot] = download.assetBundle;
				if(assetBundles[slot] != null){
					_gameEngine.frogSkins[_frogModel].skin[_frogSkin] = assetBundles[slot].mainAsset as Texture2D;
				}
			}
			download.Dispose();
			download = null;
		}
		loading = false;
	}
	
	public IEnumerator LoadBGM(int id)
	{
		loading = true;
		if(assetBundles[1] != null){
			assetBundles[1].Unload(true);
			assetBundles[1] = null;
		}
		
		// id 0 maps to "Bgm/BGM_1.unity3d". A clip that is already in audios[id] is not downloaded
		// again.
		string _url = "Bgm/BGM_" + (id+1) + ".unity3d";
		if(_bgmPlayer.audios[id] == null) {
		
			download = new WWW(_filePath + _url);
			yield return download;
			
			if(download.error == null){
				assetBundles[1] = download.assetBundle;
				if(assetBundles[1] != null){
					_bgmPlayer.audios[id] = assetBundles[1].mainAsset as AudioClip;
				}
			}
			download.Dispose();
			download = null;
		}
		loading = false;
	}
	
	public IEnumerator LoadTerrains()
	{
		loading = true;
		if(assetBundles[0] != null){
			assetBundles[0].Unload(true);
			assetBundles[0] = null;
		}
		
		string _url = "";
		if(GameInfo.osVersion == 1) {
			_url = "Terrains.unity3d";
		} else {
			_url = "Terrain_lite.unity3d";
		}
		// Downloads only when the terrain for the current osVersion is not cached. Any osVersion
		// other than 0 or 1 skips the download.
		if((GameInfo.osVersion == 1 && _gameEngine.terrainsFull == null) || GameInfo.osVersion == 0 && _gameEngine.terrainsLite == null) {
						
			download = new WWW(_filePath + _url);
			yield return download;
			
			if(download.error == null){
				assetBundles[0] = download.assetBundle;
				if(assetBundles[0] != null){
					Object go;
					if(GameInfo.osVersion == 1) {
						// The bundle's GameObject is loaded by name, and each build variant stores
						// its own name.
						go = assetBundles[0].Load("Terrains", typeof(GameObject));
						_gameEngine.terrainsFull = go as GameObject;
					} else {
						go = assetBundles[0].Load("Terrain_lite", typeof(GameObject));
						_gameEngine.terrainsLite = go as GameObject;
					}
				}
			}
			download.Dispose();
			download = null;
		}
		loading = false;
	}
	
	public void ClearAssetBundle(string obj){
		// "all" frees each non-empty slot. "Skin" frees slots 4 to 7 only, and names it does not
		// know are ignored.
		if(obj == "all"){
			for(int i=0;i < assetBundles.Length;i++){
				if(assetBundles[i]){
					assetBundles[i].Unload(true);
					assetBundles[i] = null;
				}
			}
		}else{
			switch(obj){
			case "Terrains":
				assetBundles[0].Unload(true);
				assetBundles[0] = null;
				break;
			case "SkyBoxes":
				assetBundles[2].Unload(true);
				assetBundles[2] = null;
				break;
			case "Skin":
				for(int i=4; i < assetBundles.Length; i++){
					if(assetBundles[i]){
						assetBundles[i].Unload(true);
						assetBundles[i] = null;
					}
				}
				break;
			default:
				break;
			}
		}
		
	}
	
}
