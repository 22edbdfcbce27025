/*
 * Shows one player's line in the race standings. Each slot is drawn with its rank and name at a
 * height set by the rank, and the local player's line is yellow. A coroutine checks every half
 * second for rank changes and starts a move to the new row. Update then eases the text toward that
 * row frame by frame. When the player finishes, the race record is added and polling stops.
 */
using UnityEngine;
using System.Collections;

public class PlayerListSub : MonoBehaviour {
	
	public int slotId;

    /// <summary>
    /// Row heights for ranks 1 to 4, scaled from a 320-pixel-high reference screen. For example, at
    /// 640 pixels rateY is 2, so rank 1 sits at 310 and rank 4 at 232.
    /// </summary>
    private float[] slots_y;
	private int _currentRank = 0;
	private bool _movingRank = false;
	private float _targetY;
	private float _y;
    private float _rateX;
    private float _rateY;
    private float _defaultWidth = 480f;
    private float _defaultHeight = 320f;
		
	void Start () {
        _rateX = (float)Screen.width / _defaultWidth;
        _rateY = (float)Screen.height / _defaultHeight;

        slots_y = new float[4];
        slots_y[0] = 155 * _rateY;
        slots_y[1] = 142 * _rateY;
        slots_y[2] = 129 * _rateY;
        slots_y[3] = 116 * _rateY;

        // Slots beyond the player count destroy themselves. ranking must be 1 to 4 to index
        // slots_y.
        if (slotId < GameInfo.gamePlayers.Length) {
        	if (GameInfo.CheckGamePlayer(slotId) == true) {
        		guiText.material.color = Color.yellow;
        	}
            _currentRank = GameInfo.gamePlayers[slotId].ranking;
            guiText.text = GetRanking() + GameInfo.gamePlayers[slotId].name;
            guiText.pixelOffset = new Vector2(guiText.pixelOffset.x, slots_y[_currentRank - 1]);
            StartCoroutine(ShowPlayerList());
        } else {
            Destroy(gameObject);
        }
	}
	
	IEnumerator ShowPlayerList() {
        while(true) {
            // Polls on a half-second timer, not every frame.
            if (GameInfo.gamePlayers[slotId].inGame == true) {
                if (GameInfo.gamePlayers[slotId].ranking != _currentRank) {
                    _currentRank = GameInfo.gamePlayers[slotId].ranking;
                	guiText.text = GetRanking() + GameInfo.gamePlayers[slotId].name;
                    _targetY = slots_y[_currentRank - 1];
                    _movingRank = true;
                }
                if (GameInfo.gamePlayers[slotId].finished == true) {
                	guiText.text = guiText.text + " " + GameInfo.gamePlayers[slotId].record;
                    break;
                }
            } else {
                Destroy(gameObject);
            }
		    yield return new WaitForSeconds(0.5f);
    	}
	}
	
	void Update () {
        if (_movingRank == true) {
            SwitchRank();
		}
	}

    /// <summary>
    /// Each frame closes half of the remaining gap. Going from 310 to 284 (a gap of 26) takes 10
    /// frames to fall under 0.05, because 26/2^10 is about 0.025. The speed therefore depends on
    /// the frame rate.
    /// </summary>
    void SwitchRank() {
        _y = Mathf.Lerp(guiText.pixelOffset.y, _targetY, 0.5f);
        guiText.pixelOffset = new Vector2(guiText.pixelOffset.x, _y);
        if (Mathf.Abs(_targetY - guiText.pixelOffset.y) < 0.05) {
            _movingRank = false;
        }
    }

    /// <summary>
    /// Rank 1 gets an extra leading space, so " 1 " versus "2 ".
    /// </summary>
    string GetRanking() {
        string txt = string.Empty;
        if (_currentRank == 1) {
            txt = " " + _currentRank + " ";
        } else {
            txt = _currentRank + " ";
        }
        return txt;
    }
}
