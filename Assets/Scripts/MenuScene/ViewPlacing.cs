/*
 * Shows the local player's finishing place as an image and starts fireworks for a win. After two
 * seconds it moves the game to the finish state and removes itself.
 */
using UnityEngine;
using System.Collections;

public class ViewPlacing : MonoBehaviour {

	public Texture2D[] img;
    private GameEngine _gameEngine;

	void Start () {
        _gameEngine = GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine)) as GameEngine;
		StartCoroutine(viewPlacing ());
	}
	
	/// <summary>
	/// The rank is 1-based, so rank 1 uses img[0] and triggers the fireworks. img needs one texture
	/// per possible rank.
	/// </summary>
	public IEnumerator viewPlacing() {
		yield return new WaitForSeconds(0.2f);
        int id = GameInfo.gamePlayers[GameInfo.playerId].ranking - 1;
        guiTexture.texture = img[id];
        if (id == 0) {
            _gameEngine.ShootFireWork(1);
        }
        // Removes the paused menu instance, if there is one, so it cannot stay over the result.
        Destroy (GameObject.Find ("PauseMenu_1(Clone)"));
		yield return new WaitForSeconds(2.0f);
		GameInfo.gameState = GameInfo.GameStates.finish;
		Destroy(gameObject);
	}
}
