/*
 * Holds a tournament screen's object, text and texture references, and on start calls
 * Optimizer_ClearAssetBundle("all") on the scene's GameEngine.
 */
using UnityEngine;

public class Tournament : MonoBehaviour {

    public GameObject chart;
    public GameObject failedMark;

    public GameObject[] subs;
    public GUIText tourName;
        
    public GUITexture miniMap;
    public GUITexture trophy;
    public GUITexture trackRecord;
    
    public Texture2D[] mapImg;
    public Texture2D[] TrophyImg; 
    public Texture2D[] starImg; 
	
	// Use this for initialization
	void Start () {
	
        // Requires an active object named _GameEngine with a GameEngine component in the scene.
        GameObject go = GameObject.Find("_GameEngine");
        GameEngine gameEngine = go.GetComponent(typeof(GameEngine)) as GameEngine;
        gameEngine.Optimizer_ClearAssetBundle("all");
    }
}
