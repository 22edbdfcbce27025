/*
 * Runs a scripted tutorial as a step machine that FixedUpdate polls only while GameInfo.gameState
 * is play. Each step either waits for the player's frog to pass a waypoint or pauses the game by
 * setting the tutorial state and spawning a page from Pages. ClearTutorialObj is what sets
 * timeScale back to 1 and the state back to play, so polling resumes. A second switch on _haveItem
 * sends the frog back when it overshoots the item area. InitTutorial resets the counters and
 * starts ClearObj, which keeps the opponent, lane 2 and items hidden until step 0 runs.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Current step, 0 to 12; CheckingStep, ItemEvent and the _haveItem recovery rules all change
    /// it.
    /// </summary>
    private int _step;
    /// <summary>
    /// 0 before the player picks up an item, 1 while holding it, 2 after using it; picks the
    /// recovery rule in CheckingStep.
    /// </summary>
    private int _haveItem;

    private ItemIconClickControl iic;
    private GameEngine ge;

    private FrogController _frogController;
    private FrogController _frogControllerAi;
    /// <summary>
    /// Index in GameInfo.gamePlayers of the opponent frog that step 7 takes over.
    /// </summary>
    private int _frogAi = 1;

    public GameObject itemPoint;
    public GameObject[] Pages;

    private ItemCreateControl _itemCreateControl;

    void Start()
    {
        _itemCreateControl = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
        ge = GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine)) as GameEngine;
    }

    void FixedUpdate()
    {
        switch (GameInfo.gameState)
        {
            case GameInfo.GameStates.init:
                break;
            case GameInfo.GameStates.play:
                CheckingStep();
                break;
            case GameInfo.GameStates.finish:
                break;
            case GameInfo.GameStates.pause:
                break;
            default:
                break;
        }
    }

    void CheckingStep()
    {
        switch (_step)
        {
            case 0:
                GameInfo.gameState = GameInfo.GameStates.tutorial;
                // Freezes the game while page 0 is shown; ClearTutorialObj sets it back to 1.
                Time.timeScale = 0f;

                Instantiate(Pages[0]);
                
                if (GameInfo.gamePlayers[GameInfo.playerId].frog != null)
                {
                    // The later waypoint checks and the recovery rules read this controller.
                    _frogController = GameInfo.gamePlayers[GameInfo.playerId].frog.GetComponent(typeof(FrogController)) as FrogController;
                }
                
                _step++;
                break;
            case 1:
                // The comparison is strict, so step 1 ends once the frog reaches waypoint 5 or
                // beyond.
                if (_frogController.currentWaypoint > 4) { _step++; }

                break;
            case 2:
                // The tutorial state stops FixedUpdate from calling CheckingStep until
                // ClearTutorialObj restores play, so the page is not requested again.
                GameInfo.gameState = GameInfo.GameStates.tutorial;
                StartCoroutine(ShowTutorial(1));
                _step++;
                break;
            case 3:
                if (_frogController.currentWaypoint > 8) { _step++; }

                break;
            case 4:
                // The step moves on before the spawn, so the item prefab at index 2 is created
                // once, at itemPoint.
                _step++;

                GameObject item1 = Instantiate(_itemCreateControl.items[2]) as GameObject;
                item1.transform.position = itemPoint.transform.position;

                break;
            case 5:
                if (_frogController.currentWaypoint > 9) { _step++; }

                break;
            case 6:
                GameInfo.gameState = GameInfo.GameStates.tutorial;
                StartCoroutine(ShowTutorial(2));
                _step++;
                break;
            case 7:    
                (GameInfo.gamePlayers[_frogAi].frog.GetComponent(typeof(FrogAI)) as FrogAI).enabled = false;

                _frogControllerAi = GameInfo.gamePlayers[_frogAi].frog.GetComponent(typeof(FrogController)) as FrogController;
                _frogControllerAi.enabled = true;
                _frogControllerAi.InitFrog();
                _frogControllerAi.dropWaypoint = 12;
                _frogControllerAi.currentWaypoint = 13;
                _frogControllerAi.ResetPosition("outoftrack");

                GameInfo.gamePlayers[_frogAi].frog.SetActiveRecursively(true);
                GameInfo.gamePlayers[_frogAi].frog.transform.GetChild(0).gameObject.SetActiveRecursively(false);

                GameObject lane2 = GameObject.Find("Lane2");
                lane2.guiTexture.color = new Color(lane2.guiTexture.color.r, lane2.guiTexture.color.g, lane2.guiTexture.color.b, 0.5f);

                _step++;
                break;
            case 8:
                // Waits for the player to hold an item; the click event moves the step to 9 after
                // 0.01 s.
                if (GameInfo.gamePlayers[GameInfo.playerId].items.Count > 0)
                {
                    _haveItem = 1;
                    StartCoroutine(ItemEvent("click"));

                    _step++;
                }
                break;
            case 9:
                // Step 9 runs on every tick, removing the click control from the net icon, until
                // ItemEvent("used") raises the step to 10.
                iic = GameObject.Find("Icon_Net(Clone)").GetComponent(typeof(ItemIconClickControl)) as ItemIconClickControl;
                Destroy(iic);
                break;
            case 10:
                GameInfo.gameState = GameInfo.GameStates.tutorial;
                StartCoroutine(ShowTutorial(3));

                // Turns the player's frog to face the opponent before page 3 appears.
                GameInfo.gamePlayers[GameInfo.playerId].frog.transform.LookAt(GameInfo.gamePlayers[_frogAi].frog.transform);
                _step++;
                break;
            case 11:
                break;
            case 12:
                GameInfo.gameState = GameInfo.GameStates.tutorial;
                StartCoroutine(ShowTutorial(4));
                _step++;
                break;
        }

        // Runs after the step switch on every call to CheckingStep.
        switch (_haveItem)
        {
            case 0: 
                // For example, without an item, passing drop waypoint 12 puts the frog back at
                // waypoint 10 and sets step 5. The current waypoint 10 is above 9, so the next
                // tick reaches step 6 and page 2 is shown again.
                if (_frogController.dropWaypoint > 11)
                {
                    _frogController.dropWaypoint = 9;
                    _frogController.currentWaypoint = 10;
                    _frogController.ResetPosition("outoftrack");

                    _step = 5;
                }
                break;
            case 1:    
                // An empty inventory means the item was used. The state changes to 2 so that this
                // branch runs once.
                if (GameInfo.gamePlayers[GameInfo.playerId].items.Count < 1)
                {
                    ClearTutorialObj("UseItem");
                    StartCoroutine(ItemEvent("used"));
                    _haveItem = 2;
                }    
                else
                {
                    // If the frog still holds the item past drop waypoint 13, it returns to
                    // waypoint 12 and step 8. There it still holds an item, so the click event
                    // runs again.
                    if (_frogController.dropWaypoint > 13)
                    {
                        _frogController.dropWaypoint = 11;
                        _frogController.currentWaypoint = 12;
                        _frogController.ResetPosition("outoftrack");

                        _step = 8;
                    }
                }    
                break;
            default:
                break;
        }
    }

    public void InitTutorial()
    {
        // Clearing _step to 0 both restarts the sequence and keeps the ClearObj loop running.
        _step = 0;
        _haveItem = 0;
        StartCoroutine(ClearObj());
    }

    public void ClearTutorialObj(string obj)
    {
        // "all" destroys every spawned page clone and the tutorial clone but does not resume play.
        // Any other name destroys only "Tutorial_<obj>(Clone)" and resumes the game.
        if (obj == "all")
        {
            for (int i = 0; i < Pages.Length; i++)
            {
                string name = Pages[i].name;
                if (GameObject.Find(name + "(Clone)"))
                {
                    Destroy(GameObject.Find(name + "(Clone)"));
                }
            }
            Destroy(GameObject.Find("Tutorial(Clone)"));
        }
        else
        {
            Destroy(GameObject.Find("Tutorial_" + obj + "(Clone)"));

            Time.timeScale = 1f;
            GameInfo.gameState = GameInfo.GameStates.play;
            ge.CheckDPadStatus();

            // Closing the click-item page chains into the attack event, which shows page 5.
            if(obj == "ClickItem")
            {
                StartCoroutine(ItemEvent("attack"));
            }
        }
    }

    IEnumerator ClearObj()
    {
        // Repeats once per frame while still at step 0 and enabled, undoing anything that spawns
        // before the tutorial begins.
        while (_step == 0 && this.enabled == true)
        {            
            if (GameInfo.gamePlayers[_frogAi].frog != null)
            {
                GameInfo.gamePlayers[_frogAi].frog.SetActiveRecursively(false);
            }
            Destroy(GameObject.Find("PlayerList(Clone)"));
            if (GameObject.Find("Lane2"))
            {
                GameObject lane2 = GameObject.Find("Lane2");
                lane2.guiTexture.color = new Color(lane2.guiTexture.color.r, lane2.guiTexture.color.g, lane2.guiTexture.color.b, 0f);
            }
            
            DestroyItem();

            yield return true;
        }
    }

    void DestroyItem()
    {
        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
        
        foreach (GameObject item in items)
        {
            Destroy(item);
        }
    }

    IEnumerator ItemEvent(string id)
    {
        switch (id)
        {
            // After 3 s the opponent's AI is turned back on. After 2 more seconds the items are
            // cleared and the step goes from 9 to 10.
            case "used":
                yield return new WaitForSeconds(3f);
                (GameInfo.gamePlayers[_frogAi].frog.GetComponent(typeof(FrogAI)) as FrogAI).enabled = true;
                yield return new WaitForSeconds(2f);
                DestroyItem();
                _step += 1;
                break;
            case "click":   
                yield return new WaitForSeconds(0.01f);
                _step += 1;
                break;
            case "attack":
                yield return new WaitForSeconds(0.01f);
                StartCoroutine(ShowTutorial(5));
                break;
        }        
    }

    IEnumerator ShowTutorial(int id)
    {
        // The 0.5 s delay passes before time is frozen. If the component was disabled during the
        // delay, no page appears.
        yield return new WaitForSeconds(0.5f);

        if (this.enabled == true)
        {
            Instantiate(Pages[id]);
            Time.timeScale = 0f;
        }
    }
}
