/*
 * Turns a touch on an item icon into an item use. Each icon checks for touches that begin inside
 * its GUITexture's screen rect. Only during play, it then decides by its clone name and the
 * player's FrogController status flags what happens: ItemIconControl.DeleteIcons removes the icon,
 * ItemController.ItemStatusManage applies it, or the icon is darkened and kept.
 */
using UnityEngine;

public class ItemIconClickControl : MonoBehaviour
{
    private ItemIconControl iic;
    private FrogController fc;
    private ItemController ic;

	void Start()
    {
        // Requires "_GameEngine" with an ItemIconControl, and a Player-tagged object carrying both
        // FrogController and ItemController.
        iic = GameObject.Find("_GameEngine").GetComponent(typeof(ItemIconControl)) as ItemIconControl;
        fc = GameObject.FindWithTag("Player").GetComponent(typeof(FrogController)) as FrogController;
        ic = GameObject.FindWithTag("Player").GetComponent(typeof(ItemController)) as ItemController;
	}
	
	void Update()
	{
 	    // Every touch that begins inside the rect this frame calls the handler, so two fingers can
 	    // trigger it twice.
 	    foreach(Touch t in Input.touches)
        {
            if (t.phase == TouchPhase.Began)
            {
                if (guiTexture.GetScreenRect().Contains(t.position))
                {
                    IconClickHandler();
                }
            }
        }
	}
	
    // 2010.01.03
    private void IconClickHandler()
    {
        if (GameInfo.gameState == GameInfo.GameStates.play)
        {
            
            // While any of these five statuses is active, CureAll and Block are removed and
            // applied, and the four attack icons are darkened and applied. SpeedUp and Super do
            // nothing.
            if (fc.speedDownStatus || fc.netStatus || fc.littleStatus || fc.flatStatus || fc.inkStatus)
            {
                switch (this.gameObject.name)
                {
                    case "Icon_CureAll(Clone)":
                    case "Icon_Block(Clone)":
                    {
                        iic.DeleteIcons(gameObject.name, gameObject.tag);
                        ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        break;
                    }
                        
                    case "Icon_SpeedDown(Clone)":
                    case "Icon_Little(Clone)":
                    case "Icon_Net(Clone)":
                    case "Icon_Ink(Clone)":
                    {
                        // 2010.01.31
                        // 이미지를 어둡게 바꿈.
                        GetComponent<GUITexture>().color = new Color(0.35f, 0.2f, 0.2f, 0.5f);
                        
                        // The darkened icon stays on screen, since DeleteIcons is not called for
                        // these four.
                        ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        
                        break;
                    }
                }
            }
            else
            {
                switch(this.gameObject.name)
                {
                    case "Icon_SpeedDown(Clone)":
                    case "Icon_Little(Clone)":
                    case "Icon_Net(Clone)":
                    case "Icon_Ink(Clone)":
                    {
                        // 2010.01.31
                        // 이미지를 어둡게 바꿈.
                        GetComponent<GUITexture>().color = new Color(0.35f, 0.2f, 0.2f, 0.5f);
                        
                        ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        
                        break;
                    }
                
                    case "Icon_SpeedUp(Clone)":
                    case "Icon_Super(Clone)":
                    {
                        // SpeedUp or Super is consumed only when no super, speed-up or ink status
                        // is active; otherwise the touch leaves the icon as it is.
                        if (fc.superStatus == false && fc.speedUpStatus == false && fc.inkStatus == false)
                        {
                            iic.DeleteIcons(gameObject.name, gameObject.tag);
                            ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        }
                        
                        break;
                    }
                    
                    // 랜덤한 블록으로 전환
                    case "Icon_Block(Clone)":
                    {
                        iic.DeleteIcons(gameObject.name, gameObject.tag);
                        ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        
                        break;
                    }
                    
                    // 전체치료
                    case "Icon_CureAll(Clone)":
                    {
                        iic.DeleteIcons(gameObject.name, gameObject.tag);
                        ic.ItemStatusManage(gameObject.name, gameObject.tag);
                        
                        break;
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Darkens this icon, forwards to ItemController.ForTutorial, and destroys only the
	/// AimTargetControl component on the first child of the Frog-tagged object, not the child
	/// object itself.
	/// </summary>
	public void ForTutorial ()
	{
		GetComponent<GUITexture>().color = new Color(0.35f, 0.2f, 0.2f, 0.5f);
		(GameObject.FindWithTag ("Player").GetComponent (typeof(ItemController)) as ItemController).ForTutorial();
		Destroy ((GameObject.FindWithTag ("Frog").transform.GetChild (0).gameObject.GetComponent (typeof(AimTargetControl)) as AimTargetControl));
	}
	
}
