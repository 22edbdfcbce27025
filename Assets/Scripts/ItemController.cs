/*
 * Tracks how one frog picks up, aims and uses race items, and applies their effects to itself or
 * to other frogs in GameInfo.gamePlayers. Picking up an item adds a one-character code to the
 * player's items list and draws an icon through ItemIconControl. Tapping an icon goes through
 * ItemStatusManage: self items (Super, SpeedUp, Block, CureAll) apply at once, while targeted
 * items (Net, Little, SpeedDown, Ink) arm one of twelve slot flags, one per item kind for icon
 * slots 1 to 3. FixedUpdate keeps the newest armed slot, shows aim markers on frogs for up to 10
 * seconds, and on a confirmed hit calls CheckOtherStatus on the victim and consumes the icon. Hits
 * are confirmed through static clicked flags and target ids that every ItemController shares, set
 * by ItemApply on the victim's controller. In multiplayer each change is also forwarded through
 * SetupItemEffectNet (wifi, online) or BTSetupItemEffectNet (Bluetooth).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemController : MonoBehaviour
{

	/// <summary>
	/// Name tag shown above the frog; Start hides it outside multiplayer, and in Bluetooth mode
	/// removes its NameTag component but leaves the object itself in place.
	/// </summary>
	public GameObject nameTag;

	/// <summary>
	/// This frog's own FrogController, fetched in Start; its frogId is the index into
	/// GameInfo.gamePlayers for everything this frog owns or spends.
	/// </summary>
	FrogController fc;
	/// <summary>
	/// Scratch reference that ActiveTarget overwrites for each frog it scans, so after a scan it
	/// holds only the last frog's controller.
	/// </summary>
	FrogController fcTemp;
	/// <summary>
	/// Both icon and item-box controllers live on the object named _GameEngine and are looked up
	/// once in Start.
	/// </summary>
	ItemIconControl iic;
	ItemCreateControl	icc;
	/// <summary>
	/// Supplies the item clip array that AudioEffectPlayer indexes by number.
	/// </summary>
	EffectSounds _effectSounds;

	public bool attackClickCheck = false;			// 아이템 사용 중일 때 다른 키 입력 막는 플래그입니다. (버튼 중복 입력 제한)
	public bool superStatus = false;				// 개구리 거대화 상태입니다.
	public bool flatted = false;					// Flat 당한 사실을 확인하는 플래그입니다.
	public GameObject hittedFrog;					// Flat으로 맞은 개구리 오브젝트입니다.
	
	

	private bool speedUp = false;					// 아이템 사용으로 달리기 속도가 증가되는 경우에 사용됩니다.  - 사용되지 않았습니다.
	public bool speedUpStatus = false;				// 개구리 스피드증가로 달리는 속도가 증가할 때 중복 실행을 막는 플래그입니다.


	/// <summary>
	/// Set by the first tap on a SpeedDown icon in ItemStatusManage, cleared on a hit, a timeout, a
	/// second tap, or when FixedUpdate's displacement pass drops it for a newer slot.
	/// </summary>
	public bool speedDown1 = false;					// 아이콘 상자 7개중 스피드다운 아이콘의 위치에 따라 활성화되는 플래그입니다.
	public bool speedDown2 = false;
	public bool speedDown3 = false;
	/// <summary>
	/// Accumulates Time.deltaTime in FixedUpdate while the slot is armed; once it reaches 10.0 the
	/// slot times out.
	/// </summary>
	float speedDownShowTime1 = 0;					// 과녁 표시를 유지시킬 수 있는 시간 변수 입니다. - 스피드다운
	float speedDownShowTime2 = 0;
	float speedDownShowTime3 = 0;
	/// <summary>
	/// Static, so every ItemController in the scene shares them; the victim's ItemApply sets them
	/// and the attacker's FixedUpdate reads them on its next step.
	/// </summary>
	static bool clickedSpeedDown1 = false;			// 스피드다운 1,2,3을 공격으로 클릭 했다는 것을 확인시켜주는 플래그 입니다.
	static bool clickedSpeedDown2 = false;
	static bool clickedSpeedDown3 = false;
	/// <summary>
	/// Static index into GameInfo.gamePlayers of the frog to be slowed; stays -1 until the first
	/// hit sets it and is never reset back to -1.
	/// </summary>
	static int speedDownFrogId = -1;				// 스피드다운 아이콘 타겟에 당하는 개구리의 아이디입니다.
	/// <summary>
	/// Set true on each step the slot is displayed; the displacement pass treats a true value as an
	/// older, already shown slot that a newly armed one may cancel.
	/// </summary>
	private bool speedDownIconColor1 = false;		// 스피드다운1 아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool speedDownIconColor2 = false;		// 스피드다운2 아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool speedDownIconColor3 = false;		// 스피드다운3 아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	/// <summary>
	/// Reset to 0 whenever the slot is disarmed, so the next tap arms again rather than cancelling.
	/// </summary>
	int speedDownCount1 = 0;						// 한번 이상 사용 가능한 아이템에 대해서 눌렀을 때 첫번쨰는 타겟 활성화. 두번째는 타겟 비활성화시키기 위한 플래그입니다.
	int speedDownCount2 = 0;
	int speedDownCount3 = 0;

	/// <summary>
	/// Net counterparts of the speed-down slot fields; the same arm, show, hit or timeout cycle
	/// applies.
	/// </summary>
	public bool net1 = false;						// 아이콘 상자 7개중 그물 아이콘의 위치에 따라 활성화되는 플래그입니다.
	public bool net2 = false;
	public bool net3 = false;
	float netTargetShowTime1 = 0;					// 과녁 표시를 유지시킬 수 있는 시간 변수 입니다. - 그물
	float netTargetShowTime2 = 0;
	float netTargetShowTime3 = 0;
	static bool clickedNet1 = false;				// 그물 1,2,3을 공격으로 클릭 했다는 것을 확인시켜주는 플래그 입니다.
	static bool clickedNet2 = false;
	static bool clickedNet3 = false;
	static int netFrogId = -1;						// 그물 아이콘 타겟에 당하는 개구리의 아이디 입니다.
	/// <summary>
	/// Prefab copied by DelayTiming and DelayTimingNet when a frog is caught.
	/// </summary>
	public GameObject frogNet;						// 그물 프리팹 오브젝트입니다.
	/// <summary>
	/// The net currently attached to this frog, stored on the victim's ItemController; it is
	/// destroyed after 7 seconds, at once by FrogNetDestroyImmediate, or when the player finishes,
	/// and a null value means no net.
	/// </summary>
	public GameObject instantiatedNet;				// 그물 프리팹을 복사해 넣을 오브젝트입니다.
	private bool netIconColor1 = false;				// 그물 1아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool netIconColor2 = false;				// 그물 2아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool netIconColor3 = false;				// 그물 3아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	/// <summary>
	/// Tap counters for the net slots; a second tap while armed cancels and consumes the item.
	/// </summary>
	int netCount1 = 0;
	int netCount2 = 0;
	int netCount3 = 0;

	/// <summary>
	/// Little counterparts; the slot fields behave as the speed-down ones do.
	/// </summary>
	public bool little1 = false;					// 아이콘 상자 7개중 리틀 아이콘의 위치에 따라 활성화되는 플래그입니다.
	public bool little2 = false;
	public bool little3 = false;
	float littleTargetShowTime1 = 0;				// 과녁 표시를 유지시킬 수 있는 시간 변수 입니다. - 리틀
	float littleTargetShowTime2 = 0;
	float littleTargetShowTime3 = 0;
	/// <summary>
	/// Public static, so code outside this class can also read or set them; like the other clicked
	/// flags they are shared by every instance.
	/// </summary>
	public static bool clickedLittle1 = false;		// 리틀 1,2,3을 공격으로 클릭 했다는 것을 확인시켜주는 플래그 입니다.
	public static bool clickedLittle2 = false;
	public static bool clickedLittle3 = false;
	static int littleFrogId = -1;					// 리틀 아이콘 타겟에 당하는 개구리의 아이디 입니다.
	private bool littleIconColor1 = false;			// 리틀 1아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool littleIconColor2 = false;			// 리틀 2아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool littleIconColor3 = false;			// 리틀 3아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	int littleCount1 = 0;
	int littleCount2 = 0;
	int littleCount3 = 0;

	/// <summary>
	/// Ink counterparts; the slot fields behave as the speed-down ones do.
	/// </summary>
	public bool ink1 = false;						// 아이콘 상자 7개중 잉크 아이콘의 위치에 따라 활성화되는 플래그입니다.
	public bool ink2 = false;
	public bool ink3 = false;
	float inkTargetShowTime1 = 0;					// 과녁 표시를 유지시킬 수 있는 시간 변수 입니다. - 잉크
	float inkTargetShowTime2 = 0;
	float inkTargetShowTime3 = 0;
	public static bool clickedInk1 = false;			// 잉크 1,2,3을 공격으로 클릭 했다는 것을 확인시켜주는 플래그 입니다.
	public static bool clickedInk2 = false;
	public static bool clickedInk3 = false;
	static int inkFrogId = -1;						// 잉크 아이콘 타겟에 당하는 개구리의 아이디 입니다.
	private bool inkIconColor1 = false;				// 잉크 1아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool inkIconColor2 = false;				// 잉크 2아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	private bool inkIconColor3 = false;				// 잉크 3아이콘의 색상 원래대로 돌리기 위한 플래그 입니다.
	int inkCount1 = 0;
	int inkCount2 = 0;
	int inkCount3 = 0;

	/// <summary>
	/// Start sets only the helper that matches the multiplayer mode, so the other one stays null;
	/// every forwarder below switches on the same mode before calling it.
	/// </summary>
	SetupItemEffectNet SetupEN;
	BTSetupItemEffectNet BTSetupEN;

	/// <summary>
	/// Reused per frog in ActiveTarget; x and y are pixels from the bottom-left of the screen and z
	/// is the distance in front of the camera.
	/// </summary>
	Vector3 screenPos;

	public ArrayList	setItemList	= new ArrayList();

	/// <summary>
	/// Start forces this to false whatever the mode; CheckRenderStatus later sets it together with
	/// canShowName.
	/// </summary>
	public bool canShowTarget = true;			// 슈퍼개구리나 리틀개구리의 target 오브젝트는 보지 못하게합니다.
	public bool canShowName = true;				// 슈퍼개구리나 리틀개구리 그리고 핸들되거나 아웃되는 개구리의 이름표 오브젝트를 보지 못하게합니다.

	RaycastHit hit = new RaycastHit();
	
	/// <summary>
	/// Caches components from this object and from _GameEngine, hides the aim target and binds the
	/// network helper; the Find calls need the named objects to exist, since GetComponent on a null
	/// result throws.
	/// </summary>
	void Start(){

		fc = GetComponent(typeof(FrogController)) as FrogController;
		iic = GameObject.Find("_GameEngine").GetComponent(typeof(ItemIconControl)) as ItemIconControl;
		icc = GameObject.Find("_GameEngine").GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;
		// FindWithTag only returns active objects, so this finds the aim target only while it is
		// still active.
		GameObject.FindWithTag("AimTarget").active = false;

		_effectSounds = GameObject.Find("_GameEngine").GetComponent(typeof(EffectSounds)) as EffectSounds;
	
		// The helper is found on a spawned object whose name depends on the transport; each name
		// carries Unity's "(Clone)" suffix, so it must have been created by Instantiate before
		// this Start runs.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				
					SetupEN = GameObject.Find("WiFi_UDP(Clone)").GetComponent(typeof(SetupItemEffectNet)) as SetupItemEffectNet;
	
					break;

				case GameInfo.MultiPlayerModes.online :
				
					SetupEN = GameObject.Find("Online(Clone)").GetComponent(typeof(SetupItemEffectNet)) as SetupItemEffectNet;
	
					break;

				case GameInfo.MultiPlayerModes.blueTooth:

					BTSetupEN = GameObject.Find("BlueTooth(Clone)").GetComponent(typeof(BTSetupItemEffectNet)) as BTSetupItemEffectNet;
					// Bluetooth mode keeps the tag object but removes its NameTag behaviour.
					Destroy(nameTag.GetComponent(typeof(NameTag)));

					break;
			}

		} else {

			// Outside multiplayer there are no other human players, so the name tag is hidden.
			nameTag.active = false;

		}

		// Overrides the field's true initialiser for every mode.
		canShowTarget = false;

	}

	public static bool itemUseStatus = false;				// 사용하지 않는 플래그.. 아이템 한번에 하나씩만 사용할 수 있게하지만 사용 가능한 아이템은 사용할 수 있어서 지웠었습니다.
	
	/// <summary>
	/// Runs four passes each physics step: dropping older armed slots when a new one appears, timer
	/// and hit handling for one armed slot, clearing all armed flags when CheckGameStatus(1) is
	/// false outside multiplayer, and removing this frog's net once its player is finished.
	/// </summary>
	void FixedUpdate(){

		#region[모든 아이템 체크]
		// Displacement pass: while any slot is armed, every other slot that has already been shown
		// (its IconColor flag true) and whose hit has not been confirmed is disarmed, its timer
		// and tap count zeroed and its icon colour restored. A slot just armed by ItemStatusManage
		// still has IconColor false, so the newer slot survives. Example: net1 shown for 3 s,
		// player taps SpeedDown in slot 2; speedDown2 is true and netIconColor1 is true, so net1
		// is cleared this step and the net1 block below is skipped because net1 is now false.
		if(speedDown1) {

			// A slot whose static clicked flag is already set is spared, so a hit in flight is
			// still processed below.
			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

			// The speed-down slot 1 block leaves slot 1 itself alone and checks only the other two
			// speed-down slots.
			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

		}

		// Same displacement with speed-down slot 2 as the armed one; it spares only itself.
		if(speedDown2) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

		}

		// Same displacement with speed-down slot 3 as the armed one.
		if(speedDown3) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

		}

		// Net slot 1 armed: clears the other two net slots and every shown speed-down, little and
		// ink slot.
		if(net1) {

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}
			
		}

		// Net slot 2 armed; identical checks apart from sparing itself.
		if(net2) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Net slot 3 armed; identical checks apart from sparing itself.
		if(net3) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Little slot 1 armed: clears all shown net, speed-down and ink slots and little slots 2
		// and 3.
		if(little1) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Little slot 2 armed; identical checks apart from sparing itself.
		if(little2) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Little slot 3 armed; identical checks apart from sparing itself.
		if(little3) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Ink slot 1 armed: clears all shown net, speed-down and little slots and ink slots 2 and
		// 3.
		if(ink1) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Ink slot 2 armed; identical checks apart from sparing itself.
		if(ink2) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor3 && !clickedInk3) {
				ink3 = false;
				inkIconColor3 = false;
				inkTargetShowTime3 = 0;
				inkCount3 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
			}

		}

		// Ink slot 3 armed; identical checks apart from sparing itself.
		if(ink3) {

			if(netIconColor1 && !clickedNet1) {
				net1 = false;
				netIconColor1 = false;
				netTargetShowTime1 = 0;
				netCount1 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
			}

			if(netIconColor2 && !clickedNet2) {
				net2 = false;
				netIconColor2 = false;
				netTargetShowTime2 = 0;
				netCount2 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
			}

			if(netIconColor3 && !clickedNet3) {
				net3 = false;
				netIconColor3 = false;
				netTargetShowTime3 = 0;
				netCount3 = 0;
				iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
			}

			if(speedDownIconColor1 && !clickedSpeedDown1) {
				speedDown1 = false;
				speedDownIconColor1 = false;
				speedDownCount1 = 0;
				speedDownShowTime1 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
			}

			if(speedDownIconColor2 && !clickedSpeedDown2) {
				speedDown2 = false;
				speedDownIconColor2 = false;
				speedDownCount2 = 0;
				speedDownShowTime2 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
			}

			if(speedDownIconColor3 && !clickedSpeedDown3) {
				speedDown3 = false;
				speedDownIconColor3 = false;
				speedDownCount3 = 0;
				speedDownShowTime3 = 0;
				iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
			}

			if(littleIconColor1 && !clickedLittle1) {
				little1 = false;
				littleIconColor1 = false;
				littleTargetShowTime1 = 0;
				littleCount1 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon1");
			}

			if(littleIconColor2 && !clickedLittle2) {
				little2 = false;
				littleIconColor2 = false;
				littleTargetShowTime2 = 0;
				littleCount2 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
			}

			if(littleIconColor3 && !clickedLittle3) {
				little3 = false;
				littleIconColor3 = false;
				littleTargetShowTime3 = 0;
				littleCount3 = 0;
				iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon3");
			}

			if(inkIconColor1 && !clickedInk1) {
				ink1 = false;
				inkIconColor1 = false;
				inkTargetShowTime1 = 0;
				inkCount1 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
			}

			if(inkIconColor2 && !clickedInk2) {
				ink2 = false;
				inkIconColor2 = false;
				inkTargetShowTime2 = 0;
				inkCount2 = 0;
				iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
			}
		}

	#endregion

		#region[little 체크]
		// Timer and hit pass: the branches form a single else-if chain, so only one armed slot is
		// handled per step, in the order little, net, speed-down, ink and slot 1 before 2 before
		// 3.
		if(little1) {

			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep; with a 0.02 s step
			// the 10.0 limit is reached after 500 steps.
			littleTargetShowTime1 += Time.deltaTime;
	
			if(littleTargetShowTime1 < 10.0f) {

				// Marks the slot as shown, which makes it eligible for displacement if another
				// slot is armed later.
				littleIconColor1 = true;
				
				// Called every step so markers follow frogs as they move on or off screen.
				ActiveTarget();
	
				// Set by ItemApply on the victim's own controller; because the flag is static, the
				// attacker sees it here.
				if(clickedLittle1) {

					// Order on a hit: tell peers to reset the slot, apply the effect to
					// littleFrogId locally, replay that on peers, clear local slot state and the
					// static flag, then consume the icon and item code "1".
					LocalMulti_ResetItemCtrlFlag("Little1",littleFrogId);		// 네트워크 상에 flag 전달용

					CheckOtherStatus("Little",littleFrogId);
					LocalMulti_CheckOtherStatus("Little",littleFrogId);			// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용
					
					littleTargetShowTime1 = 0.0f;
					little1 = false;
					littleIconColor1 = false;
					littleCount1 = 0;
					InActiveTarget();
					// Clearing the shared flag stops the next arming of slot 1 from counting as an
					// instant hit.
					clickedLittle1 = false;
					
					// gubun 1 selects the hit sound; gubun 2 is used when the player cancels
					// instead.
					AttackIconHandler("Little","ItemIcon1",1);
				}
	
			} else {
	
				// Timeout: if no hit landed and CheckGameStatus(2) is false, the slot is disarmed
				// and its icon colour restored. The item is not consumed, since AttackIconHandler
				// is not called here. While CheckGameStatus(2) is true the slot stays armed, the
				// timer keeps rising and ActiveTarget is no longer called.
				if(!clickedLittle1 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Little1",littleFrogId);		// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					little1 = false;
					littleIconColor1 = false;
					littleTargetShowTime1 = 0;
					littleCount1 = 0;
					// Restores the icon's normal colour; the icon stays so the item can be armed
					// again.
					iic.ChangeIconColor("Icon_Little(Clone)","ItemIcon1");
				}
			}
		} else if(little2) {
	
			// Little slot 2 follows the same cycle; here the static flag is cleared before the
			// timer, which has the same result since nothing reads it in between.
			littleTargetShowTime2 += Time.deltaTime;
	
			if(littleTargetShowTime2 < 10.0f) {

				littleIconColor2 = true;
				
				ActiveTarget();
	
				if(clickedLittle2) {

					LocalMulti_ResetItemCtrlFlag("Little2",littleFrogId);		// 네트워크 상에 flag 전달용

					CheckOtherStatus("Little",littleFrogId);
					LocalMulti_CheckOtherStatus("Little",littleFrogId);			// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					clickedLittle2 = false;	
					littleTargetShowTime2 = 0.0f;
					little2 = false;
					littleIconColor2 = false;
					littleCount2 = 0;
					InActiveTarget();
					
					AttackIconHandler("Little","ItemIcon2",1);
				}
	
			} else {
	
				if(!clickedLittle2 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Little2",littleFrogId);		// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					little2 = false;
					littleIconColor2 = false;
					littleTargetShowTime2 = 0;
					littleCount2 = 0;

					iic.ChangeIconColor("Icon_Little(Clone)", "ItemIcon2");
				}
			}
			
		} else if(little3) {
			
			// Little slot 3 follows the same cycle.
			littleTargetShowTime3 += Time.deltaTime;
	
			if(littleTargetShowTime3 < 10.0f) {

				littleIconColor3 = true;
				
				ActiveTarget();
	
				if(clickedLittle3) {

					LocalMulti_ResetItemCtrlFlag("Little3",littleFrogId);		// 네트워크 상에 flag 전달용

					CheckOtherStatus("Little",littleFrogId);
					LocalMulti_CheckOtherStatus("Little",littleFrogId);			// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용
					
					clickedLittle3 = false;
					littleTargetShowTime3 = 0.0f;
					little3 = false;
					littleIconColor3 = false;
					littleCount3 = 0;
					InActiveTarget();
					
					AttackIconHandler("Little","ItemIcon3",1);
				}
	
			} else {
	
				if(!clickedLittle3 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Little3",littleFrogId);		// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					little3 = false;
					littleIconColor3 = false;
					littleTargetShowTime3 = 0;
					littleCount3 = 0;

					iic.ChangeIconColor("Icon_Little(Clone)","ItemIcon3");
				}
			}
		}
#endregion

		#region[net 체크]
		else if(net1) {

			// Net slots use the same cycle with item code "2"; on a hit, CheckOtherStatus("Net")
			// either handles a net already on the victim or sets netStatus and spawns one through
			// PlayerNetControl.
			netTargetShowTime1 += Time.deltaTime;
	
			if (netTargetShowTime1 < 10.0f) {

				ActiveTarget();
				netIconColor1 = true;
				
				if(clickedNet1) {

					LocalMulti_ResetItemCtrlFlag("Net1",netFrogId);				// 네트워크 상에 flag 전달용

					// netFrogId was set by the victim's ItemApply in the same way as littleFrogId.
					CheckOtherStatus("Net",netFrogId);
					LocalMulti_CheckOtherStatus("Net",netFrogId);				// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					netTargetShowTime1 = 0.0f;
					net1 = false;
					netIconColor1 = false;
					InActiveTarget();
					clickedNet1 = false;
					netCount1 = 0;
					
					AttackIconHandler("Net","ItemIcon1",1);
				}
				
			} else {

				if(!clickedNet1 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Net1",netFrogId);				// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					net1 = false;
					netIconColor1 = false;
					netTargetShowTime1 = 0;
					netCount1 = 0;

					iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon1");
				}
			}
			
		} else if(net2) {

			// Net slot 2 follows the same cycle.
			netTargetShowTime2 += Time.deltaTime;
	
			if(netTargetShowTime2 < 10.0f) {

				ActiveTarget();
				netIconColor2 = true;
				
				if(clickedNet2) {

					LocalMulti_ResetItemCtrlFlag("Net2",netFrogId);				// 네트워크 상에 flag 전달용

					CheckOtherStatus("Net",netFrogId);
					LocalMulti_CheckOtherStatus("Net",netFrogId);				// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용
					
					netTargetShowTime2 = 0.0f;
					net2 = false;
					netIconColor2 = false;
					InActiveTarget();
					clickedNet2 = false;
					netCount2 = 0;
					
					AttackIconHandler("Net","ItemIcon2",1);
				}
				
			} else {

				if(!clickedNet2 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Net2",netFrogId);				// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					net2 = false;
					netIconColor2 = false;
					netTargetShowTime2 = 0;
					netCount2 = 0;

					iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon2");
				}
			}
			
		} else if(net3) {

			// Net slot 3 follows the same cycle.
			netTargetShowTime3 += Time.deltaTime;
	
			if(netTargetShowTime3 < 10.0f) {

				ActiveTarget();
				netIconColor3 = true;
				
				if(clickedNet3) {

					LocalMulti_ResetItemCtrlFlag("Net3",netFrogId);				// 네트워크 상에 flag 전달용

					CheckOtherStatus("Net",netFrogId);
					LocalMulti_CheckOtherStatus("Net",netFrogId);				// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용
					
					netTargetShowTime3 = 0.0f;
					net3 = false;
					netIconColor3 = false;
					InActiveTarget();
					clickedNet3 = false;
					netCount3 = 0;
					
					AttackIconHandler("Net","ItemIcon3",1);
				}
				
			} else {

				if(!clickedNet3 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Net3",netFrogId);				// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					net3 = false;
					netIconColor3 = false;
					netTargetShowTime3 = 0;
					netCount3 = 0;

					iic.ChangeIconColor("Icon_Net(Clone)", "ItemIcon3");
				}
			}
			
		}
#endregion

		#region[speedDown 체크]
		else if(speedDown1) {

			// Speed-down slots use the same cycle with item code "3".
			speedDownShowTime1 += Time.deltaTime;
	
			if(speedDownShowTime1 < 10.0f) {

				speedDownIconColor1 = true;
				
				ActiveTarget();
	
				if(clickedSpeedDown1) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown1",speedDownFrogId);						// 네트워크 상에 flag 전달용

					// On a hit the victim's speed-down timer restarts from 0.0, even if it was
					// already slowed.
					CheckOtherStatus("SpeedDown",speedDownFrogId);
					LocalMulti_CheckOtherStatus("SpeedDown",speedDownFrogId);							// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					speedDownShowTime1 = 0.0f;
					speedDown1 = false;
					speedDownIconColor1 = false;
					speedDownCount1 = 0;
					InActiveTarget();
					clickedSpeedDown1 = false;
					speedDownCount1 = 0;
					
					AttackIconHandler("SpeedDown","ItemIcon1", 1);
				}
	
			} else {
	
				if(!clickedSpeedDown1 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown1",speedDownFrogId);							// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					speedDown1 = false;
					speedDownIconColor1 = false;
					speedDownCount1 = 0;
					speedDownShowTime1 = 0;
					iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon1");
				}
			}
			
		} else if(speedDown2) {

			// Speed-down slot 2 follows the same cycle.
			speedDownShowTime2 += Time.deltaTime;
	
			if(speedDownShowTime2 < 10.0f) {

				speedDownIconColor2 = true;
				
				ActiveTarget();
	
				if(clickedSpeedDown2) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown2",speedDownFrogId);							// 네트워크 상에 flag 전달용

					CheckOtherStatus("SpeedDown",speedDownFrogId);
					LocalMulti_CheckOtherStatus("SpeedDown",speedDownFrogId);							// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					speedDownShowTime2 = 0.0f;
					speedDown2 = false;
					speedDownIconColor2 = false;
					speedDownCount2 = 0;
					InActiveTarget();
					clickedSpeedDown2 = false;
					speedDownCount2 = 0;
					
					AttackIconHandler("SpeedDown","ItemIcon2", 1);
				}
	
			} else {
	
				if(!clickedSpeedDown2 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown2",speedDownFrogId);							// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					speedDown2 = false;
					speedDownIconColor2 = false;
					speedDownCount2 = 0;
					speedDownShowTime2 = 0;
					iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon2");
				}
			}
			
		} else if(speedDown3) {

			// Speed-down slot 3 follows the same cycle.
			speedDownShowTime3 += Time.deltaTime;
	
			if(speedDownShowTime3 < 10.0f) {

				speedDownIconColor3 = true;
				
				ActiveTarget();
	
				if(clickedSpeedDown3) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown3",speedDownFrogId);							// 네트워크 상에 flag 전달용

					CheckOtherStatus("SpeedDown",speedDownFrogId);
					LocalMulti_CheckOtherStatus("SpeedDown",speedDownFrogId);							// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					speedDownShowTime3 = 0.0f;
					speedDown3 = false;
					speedDownIconColor3 = false;
					speedDownCount3 = 0;
					InActiveTarget();
					clickedSpeedDown3 = false;
					speedDownCount3 = 0;
					
					AttackIconHandler("SpeedDown","ItemIcon3", 1);
				}
	
			} else {
	
				if(!clickedSpeedDown3 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("SpeedDown3",speedDownFrogId);							// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					speedDown3 = false;
					speedDownIconColor3 = false;
					speedDownCount3 = 0;
					speedDownShowTime3 = 0;
					iic.ChangeIconColor("Icon_SpeedDown(Clone)", "ItemIcon3");
				}
			}
			
		} 
#endregion

		#region[ink 체크]
		else if(ink1) {

			// Ink slots use the same cycle with item code "6".
			inkTargetShowTime1 += Time.deltaTime;
	
			if(inkTargetShowTime1 < 10.0f) {

				inkIconColor1 = true;
				
				ActiveTarget();
	
				if(clickedInk1) {

					LocalMulti_ResetItemCtrlFlag("Ink1",inkFrogId);								// 네트워크 상에 flag 전달용

					// On a hit the victim's ink timer restarts from 0.0 and any net it carries is
					// removed.
					CheckOtherStatus("Ink",inkFrogId);
					LocalMulti_CheckOtherStatus("Ink",inkFrogId);								// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					inkTargetShowTime1 = 0.0f;
					ink1 = false;
					inkIconColor1 = false;
					inkCount1 = 0;
					InActiveTarget();
					clickedInk1 = false;
					
					AttackIconHandler("Ink","ItemIcon1", 1);
				}
	
			} else {
	
				if(!clickedInk1 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Ink1",inkFrogId);								// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					ink1 = false;
					inkIconColor1 = false;
					inkTargetShowTime1 = 0;
					inkCount1 = 0;

					iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon1");
				}
			}
			
		} else if(ink2) {

			// Ink slot 2 follows the same cycle.
			inkTargetShowTime2 += Time.deltaTime;
	
			if(inkTargetShowTime2 < 10.0f) {

				inkIconColor2 = true;
				
				ActiveTarget();
	
				if(clickedInk2) {

					LocalMulti_ResetItemCtrlFlag("Ink2",inkFrogId);								// 네트워크 상에 flag 전달용

					CheckOtherStatus("Ink",inkFrogId);
					LocalMulti_CheckOtherStatus("Ink",inkFrogId);								// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					clickedInk2 = false;
					inkTargetShowTime2 = 0.0f;
					ink2 = false;
					inkIconColor2 = false;
					inkCount2 = 0;
					InActiveTarget();
					
					AttackIconHandler("Ink","ItemIcon2", 1);
				}
	
			} else {
	
				if(!clickedInk2 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Ink2",inkFrogId);								// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					ink2 = false;
					inkIconColor2 = false;
					inkTargetShowTime2 = 0;
					inkCount2 = 0;

					iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon2");
				}
			}
			
		} else if(ink3) {

			// Ink slot 3 follows the same cycle.
			inkTargetShowTime3 += Time.deltaTime;
	
			if(inkTargetShowTime3 < 10.0f) {

				inkIconColor3 = true;
				
				ActiveTarget();
	
				if(clickedInk3) {

					LocalMulti_ResetItemCtrlFlag("Ink3",inkFrogId);								// 네트워크 상에 flag 전달용

					CheckOtherStatus("Ink",inkFrogId);
					LocalMulti_CheckOtherStatus("Ink",inkFrogId);								// 네트워크 상에 CheckOtherStatus(Action, FrogId) 호출용

					clickedInk3 = false;
					inkTargetShowTime3 = 0.0f;
					ink3 = false;
					inkIconColor3 = false;
					inkCount3 = 0;
					InActiveTarget();
					
					AttackIconHandler("Ink","ItemIcon3", 1);
				}
	
			} else {
	
				if(!clickedInk3 && !GameInfo.CheckGameStatus(2)) {

					LocalMulti_ResetItemCtrlFlag("Ink3",inkFrogId);								// 네트워크 상에 flag 전달용
					
					InActiveTarget();
	
					ink3 = false;
					inkIconColor3 = false;
					inkTargetShowTime3 = 0;
					inkCount3 = 0;

					iic.ChangeIconColor("Icon_Ink(Clone)", "ItemIcon3");
				}
			}
		}
#endregion
		#region[게임이 끝났을 때 모든 아이템 상태 플래그 초기화]

		// Outside multiplayer, whenever CheckGameStatus(1) is false all twelve armed flags are
		// cleared and markers hidden on every step; timers, tap counts, IconColor flags and the
		// static clicked flags are left as they are.
		if(!GameInfo.CheckGameStatus(1) && GameInfo.RaceMode != GameInfo.RaceModes.multiPlayer) {

			InActiveTarget();

			little1 = false; 
			little2 = false; 
			little3 = false; 
			net1 = false; 
			net2 = false; 
			net3 = false;
			speedDown1 = false; 
			speedDown2 = false; 
			speedDown3 = false;
			ink1 = false; 
			ink2 = false; 
			ink3 = false;

			
		}
#endregion
		#region[player가 도착했을 때 net이 존재하면 없애기.]
		// Runs every step, so a net spawned after the player finished is removed on the next step;
		// fc.frogId must be a valid index into gamePlayers.
		if(GameInfo.gamePlayers[fc.frogId].finished && instantiatedNet != null) {
			
			Destroy(instantiatedNet);
			
		}
#endregion
	}

	// 로컬 멀티 아이템, 초기화 하는 함수
	void LocalMulti_ResetItemCtrlFlag(string action,int idx) {

		// Sends a slot reset such as "Net1", together with the victim id, to peers; in single
		// player it does nothing, and an unmatched multiplayer mode also sends nothing.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				case GameInfo.MultiPlayerModes.online:
					SetupEN.ResetItemCtrlFlag(action,idx);
					break;

				case GameInfo.MultiPlayerModes.blueTooth :
					BTSetupEN.BTResetItemCtrlFlag(action,idx);
					break;
			}
		}
	}

	// 멀티용 초기화 아이템 함수
	public void ResetItemCtrlFlagforMultiPlayer(string action, int idx) {

		// Receiving side of a slot reset: clears the armed flag, timer, tap count and static
		// clicked flag for the named slot, leaving IconColor flags untouched; unknown action
		// strings change nothing.
		switch(action) {
				
			case "SpeedDown1":
				
				speedDownShowTime1 = 0.0f;
				speedDown1 = false;
				speedDownCount1 = 0;
				clickedSpeedDown1 = false;
				
				break;
				
			case "SpeedDown2":
				
				speedDownShowTime2 = 0.0f;
				speedDown2 = false;
				speedDownCount2 = 0;
				clickedSpeedDown2 = false;
				
				break;
				
			case "SpeedDown3":
				
				speedDownShowTime3 = 0.0f;
				speedDown3 = false;
				speedDownCount3 = 0;
				clickedSpeedDown3 = false;
				
				break;
				
			// Net resets also clear netStatus on frog idx, so idx must index a player whose frog
			// has a FrogController.
			case "Net1" :
				
				net1 = false;
				netTargetShowTime1 = 0.0f;
				netCount1 = 0;
				clickedNet1 = false;

				(GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController).netStatus = false;
				
				break;
				
			case "Net2" :
				
				net2 = false;
				netTargetShowTime2 = 0.0f;
				netCount2 = 0;
				clickedNet2 = false;

				(GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController).netStatus = false;
				
				break;
				
			case "Net3" :
				
				net3 = false;
				netTargetShowTime3 = 0.0f;
				netCount3 = 0;
				clickedNet3 = false;

				(GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController).netStatus = false;
				
				break;
				
			case "Little1":
				
				little1 = false;
				littleTargetShowTime1 = 0.0f;
				littleCount1 = 0;
				clickedLittle1 = false;
				
				break;
				
 			case "Little2":
				
				little2 = false;
				littleTargetShowTime2 = 0.0f;
				littleCount2 = 0;
				clickedLittle2 = false;
				
				break;
				
			case "Little3":
				
				little3 = false;
				littleTargetShowTime3 = 0.0f;
				littleCount3 = 0;
				clickedLittle3 = false;
				
				break;
				
			case "Ink1" :
				
				ink1 = false;
				inkTargetShowTime1 = 0.0f;
				inkCount1 = 0;
				clickedInk1 = false;
				
				break;
				
			case "Ink2" :
				
				ink2 = false;
				inkTargetShowTime2 = 0.0f;
				inkCount2 = 0;
				clickedInk2 = false;
				break;
				
			case "Ink3" :
				
				ink3 = false;
				inkTargetShowTime3 = 0.0f;
				inkCount3 = 0;
				clickedInk3 = false;
				
				break;
				
			default:
				break;
			}
	}

	// 로컬 멀티 아이템, 다른 플래그 전부 초기화 하는 함수
	void LocalMulti_CheckOtherStatus(string action, int idx) {

		// Forwards an applied effect and its victim id to peers so they run CheckOtherStatus too;
		// it does nothing in single player.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				case GameInfo.MultiPlayerModes.online:
					SetupEN.CheckOtherStatus(action, idx);
					break;

				case GameInfo.MultiPlayerModes.blueTooth :
					BTSetupEN.CheckOtherStatus(action, idx);
					break;
			}
		}
	}

	// 멀티용 Other 플래그 초기화 함수
	public void multiCheckOtherStatus(string action, int idx) {
		// Public entry that the network helpers call to replay an effect on this client.
		CheckOtherStatus(action, idx);
	}

	// 멀티용 아이템 플래그 초기화를 전부 하는 함수
	void CheckOtherStatus(string str, int idx) {

		// These locals shadow the field fc: inside this method fc and ic belong to the victim idx,
		// not to this frog.
		FrogController fc = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
		ItemController ic	=	GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;
		
		switch(str) {
			case "SpeedDown":

				// Speed-down sets the victim's little, flat and ink timers to 8.0 and removes any
				// net it carries before starting its own timer.
				fc.littleTime = 8.0f; fc.flatTime = 8.0f; fc.inkTime = 8.0f;
				
				if(ic.instantiatedNet != null) {

					FrogNetDestroyImmediate(idx);
					fc.netTime = 8.0f;
					fc.netStatus = false;
				}

				// Whether or not the victim was already slowed, it leaves this case with
				// speedDownStatus true, speedDownTime 0.0 and speedDownOne true, so a repeat hit
				// restarts the effect from zero.
				if(fc.speedDownStatus) {fc.speedDownTime = 8.0f; fc.speedDownStatus = false; fc.speedDownOne = true;}

				fc.speedDownStatus = true;
				fc.speedDownTime = 0.0f;
				fc.speedDownOne = true;
				
				break;
			
			case "Net" :

				// A net hit sets the four other effect timers to 8.0; the choice between
				// PlayerNetControl(1) and (2) depends on whether the victim already carries a net.
				fc.littleTime = 8.0f; fc.flatTime = 8.0f; fc.speedDownTime = 8.0f; fc.inkTime = 8.0f;

				if(ic.instantiatedNet != null) {		// 이때문에 네트워크 문제 일어남. 벽에 낀 것도 if문으로 막아야함..

					PlayerNetControl(1,idx);		// 다음 함수로 따로..

				} else {

					fc.netStatus = true;
					fc.netTime = 0.0f;
					PlayerNetControl(2,idx);		// 다음 함수로 따로..
				}
				
				break;

			case "Little" :

				// Little works like speed-down: other timers set to 8.0, net removed, then
				// littleStatus true and littleTime restarted at 0.0 with littleOne set.
				fc.flatTime = 8.0f; fc.speedDownTime = 8.0f; fc.inkTime = 8.0f;
				
				if(ic.instantiatedNet != null) {

					FrogNetDestroyImmediate(idx);
					fc.netTime = 8.0f;
					fc.netStatus = false;
				}
				
				if(fc.littleStatus) 	{fc.littleTime = 8.0f; fc.littleStatus = false; fc.littleOne = true;}

				fc.littleStatus = true;
				fc.littleTime = 0.0f;
				fc.littleOne = true;
				
				break;

			case "Ink" :

				// Ink follows the same pattern with inkStatus, inkTime and inkOne.
				fc.flatTime = 8.0f; fc.speedDownTime = 8.0f; fc.littleTime = 8.0f;

				if(ic.instantiatedNet != null) {

					FrogNetDestroyImmediate(idx);
					fc.netTime = 8.0f;
					fc.netStatus = false;
				}

				if(fc.inkStatus) {fc.inkTime = 8.0f; fc.inkStatus = false; fc.inkOne = true;}

				fc.inkStatus = true;
				fc.inkTime = 0.0f;
				fc.inkOne = true;
				
				break;
		}
	}

	public void MakeSuper(int idx) {
		
		// idx 0 scales the frog to 1.5 on every axis and idx 1 restores 1.0; any other value
		// leaves the transform as it is.
		if (idx == 0) {		
			
			gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}
		if (idx == 1) {
		
			gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}

	public void MakeLittle(int idx, int status) {
		
		// idx 0 shrinks the frog to 0.5 on every axis and idx 1 restores 1.0; other values change
		// nothing.
		if (idx == 0) {
			
			gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			
		} else if (idx == 1) {
			
			gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
		}
	}

	public void MakeSpeedDown(int idx, int status) {

		// For any idx other than 0, status 1 to 3 disarms that speed-down slot and clears its
		// static clicked flag; other status values change nothing.
		if (idx == 0) {
			
		} else {
			
			if(status == 1) {speedDownShowTime1 = 0.0f; speedDown1 = false; clickedSpeedDown1 = false;}
			if(status == 2) {speedDownShowTime2 = 0.0f; speedDown2 = false; clickedSpeedDown2 = false;}
			if(status == 3) {speedDownShowTime3 = 0.0f; speedDown3 = false; clickedSpeedDown3 = false;}
			
		}
	}

	// 레이싱중인 개구리가 그물이 날아가는 방향의 개구리(해당 위치)에 왔을 때 다시 그대로 얻어 맞히는 함수.
	void FrogNetControl(int idx) {
		
		// Pushes frog idx downward with a force and a velocity of -2 on the y axis; the direction
		// comes from this object's transform, not the victim's. After 0.2 s, DelayTimingNet
		// attaches the net.
		GameInfo.gamePlayers[idx].frog.rigidbody.AddForce(new Vector3(0, -2.0f, 0));
		GameInfo.gamePlayers[idx].frog.rigidbody.velocity = transform.TransformDirection(new Vector3(0.0f, -2.0f, 0.0f));
		
		StartCoroutine(DelayTimingNet(idx, 0.2f));
		
	}

	IEnumerator DelayTimingNet(int idx, float t) {
		
		// After the delay, spawns a copy of frogNet on the victim, keeping the victim's pitch and
		// yaw with roll 0, and lets Destroy remove it after 7 s.
		yield return new WaitForSeconds(t);
		
		ItemController	icContol	=	GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;
		FrogController fcControl = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
		
		icContol.instantiatedNet = Instantiate(frogNet) as GameObject;
		icContol.instantiatedNet.transform.position = GameInfo.gamePlayers[idx].frog.transform.position;
		icContol.instantiatedNet.transform.localEulerAngles = new Vector3(GameInfo.gamePlayers[idx].frog.transform.localEulerAngles.x, GameInfo.gamePlayers[idx].frog.transform.localEulerAngles.y, 0.0f);
		Destroy(icContol.instantiatedNet, 7.0f);

		// Clears checkTrack on the victim; ExecuteItem only throws a net directly at a frog whose
		// checkTrack is true.
		fcControl.checkTrack = false;

		// Re-opens the one-shot gate that ExecuteItem closed before calling FrogNetControl.
		frogNetOne = true;
		
	}
	
	/// <summary>
	/// Per-instance one-shot gates: creatNetOne allows one net spawn in DelayTiming until
	/// Call_PlayerNetControl sets it again, and frogNetOne allows one FrogNetControl until
	/// DelayTimingNet finishes.
	/// </summary>
	bool creatNetOne = true;
	bool frogNetOne = true;

	// 개구리가 그물에 걸렸을 때의 호출 함수입니다. 호출된 내용에 따라 개구리가 그물에 걸렸을 때의 설정 값을 세팅합니다.
	public void PlayerNetControl(int value, int idx) {
		
		// In multiplayer the request goes through the network helper; in single player
		// Call_PlayerNetControl runs at once with the same arguments.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {
			case GameInfo.MultiPlayerModes.wifi :
			case GameInfo.MultiPlayerModes.online:
				SetupEN.ctrlPlayerNetNetwork(value, idx);
				break;

			case GameInfo.MultiPlayerModes.blueTooth :
				BTSetupEN.BTctrlPlayerNetNetwork(value, idx);
				break;
			}

		} else {

			Call_PlayerNetControl(value, idx);
		}

	}

	// 사실 위의 함수를 호출해야 하지만 에러를 없애기위해 동작을 수행하는 함수를 하나 더 만들었습니다. PlayerNetControl에 사용되서 그렇습니다.
	public void Call_PlayerNetControl(int value, int idx) {
		
		// Every value sets netStatus on victim idx and restarts its "landing" animation; values
		// other than 0, 1 or 2 do nothing further.
		FrogController fcControl = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;
		ItemController	icContol	=	GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;
		
		fcControl.netStatus = true;
		
		GameInfo.gamePlayers[idx].frog.animation.Stop();
		GameInfo.gamePlayers[idx].frog.animation.Play("landing");
		
		// 개구리가 네트에서 나옴..

		if (value == 0) {

			// Value 0 removes the victim's net, sets netTime to 8.0 and re-opens creatNetOne for
			// the next capture.
			icContol.FrogNetDestroyImmediate(idx);

			fcControl.netTime = 8.0f;

			creatNetOne = true;

		// 개구리가 네트에 걸림..

		} else if (value == 1) {

			// Value 1 pushes the frog down, replaces any existing net, and spawns the new one
			// after 0.3 s for a super or speed-up frog (whose timer is first set to 8.0) or after
			// 0.2 s otherwise.
			GameInfo.gamePlayers[idx].frog.rigidbody.AddForce(new Vector3(0, -2.0f, 0));
			GameInfo.gamePlayers[idx].frog.rigidbody.velocity = transform.TransformDirection(new Vector3(0.0f, -2.0f, 0.0f));

			creatNetOne = true;

			icContol.FrogNetDestroyImmediate(idx);

			if (fcControl.superStatus) {

				fcControl.superStatusTime = 8.0f;

				StartCoroutine(DelayTiming(idx, 0.3f));

			} else if(fcControl.speedUpStatus) {

				fcControl.speedUpTime = 8.0f;

				StartCoroutine(DelayTiming(idx, 0.3f));

			} else {

				StartCoroutine(DelayTiming(idx, 0.2f));
			}
			
		// 개구리가 네트처리 하지 않은 것. (쓸모 없는 함수 이지만 이동 금기증에 대한 처리를 차후 하게 된다면 있어야 되는 코드입니다.. 지우지 마세요..

		} else if (value == 2) {
			
			// Value 2 restarts netTime from 0.0, pushes the frog down and spawns a net after 0.2
			// s.
			fcControl.netTime = 0.0f;
			
			GameInfo.gamePlayers[idx].frog.rigidbody.AddForce(new Vector3(0, -2.0f, 0));
			GameInfo.gamePlayers[idx].frog.rigidbody.velocity = transform.TransformDirection(new Vector3(0.0f, -2.0f, 0.0f));
			
			creatNetOne = true;

			StartCoroutine(DelayTiming(idx, 0.2f));
		}
		
	}

	// 개구리가 그물에서 나왔을 때, 슈퍼 스피드업상태의 슈퍼개구리와 스피드업개구리가 네트에 걸렸을 때를 구별하여 시간차를 주어 개구리 상태를 보여줍니다.
	IEnumerator DelayTiming(int idx, float t) {
		if (GameInfo.gamePlayers[idx].frog != null) {	// default 서버 순위경쟁에서 발생하는 문제로 동적 할당 되지 않았을 경우 발생하는 null 예외 처리.

		// The victim's controller is fetched before the wait; the spawn happens only if
		// creatNetOne is still set and the victim has no net by then.
		ItemController	icContol	=	GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;
		yield return new WaitForSeconds(t);
		
		if (creatNetOne && icContol.instantiatedNet == null) {
			// Closing the gate stops a second pending DelayTiming from adding a duplicate net.
			creatNetOne = false;
			
			icContol.instantiatedNet = Instantiate(frogNet) as GameObject;
			
			Vector3 frogPosition = GameInfo.gamePlayers[idx].frog.transform.position;
			
			Vector3 tempPos = new Vector3(frogPosition.x, frogPosition.y, frogPosition.z);
			
			icContol.instantiatedNet.transform.position = tempPos;
			// Only the frog's yaw is copied here, while DelayTimingNet also copies pitch.
			icContol.instantiatedNet.transform.localEulerAngles = new Vector3(0.0f, GameInfo.gamePlayers[idx].frog.transform.localEulerAngles.y, 0.0f);
			Destroy(icContol.instantiatedNet, 7.0f);
		}
		}
	}
	
	// 그물 파괴 함수 - 숨은 멀티 처리 버그 (즉시 그물을 파괴)
	public void FrogNetDestroyImmediate(int idx) {
		
		// Looks up the ItemController of frog idx, not this one; Destroy takes effect after the
		// current frame, and a frog with no net is left untouched.
		ItemController	icContol	=	GameInfo.gamePlayers[idx].frog.GetComponent(typeof(ItemController)) as ItemController;
		
		if(icContol.instantiatedNet != null) {
			Destroy(icContol.instantiatedNet);
		}
	}
	
	//아이템이 적용되는 개구리의 id에 따른 처리 
	IEnumerator TimingForAttakedFrog(string str) {
		
		// Because of the 0.05 s wait, the ids added by ItemApply calls within that window are all
		// in ItemCreateControl.attackFrog when this comparison runs.
		yield return new WaitForSeconds(0.05f);
		
		// Only the frog whose id equals icc.GetFirstFrogId() continues; for any other frog the
		// coroutine ends without changes and without clearing the list.
		if(fc.frogId == icc.GetFirstFrogId()) {

			if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				case GameInfo.MultiPlayerModes.online:
					// In multiplayer the action and this frog's id go to peers before the local
					// flags are set.
					SetupEN.ItemApplyNetwork(str, fc.frogId);
					break;
					
				case GameInfo.MultiPlayerModes.blueTooth :
					BTSetupEN.BTItemApplyNetwork(str, fc.frogId);
					break;
			}
		}

			switch(str) {
			
			case "SpeedDown1" :
				
				// This frog becomes the victim: the static id and clicked flag are then picked up
				// by the attacker's FixedUpdate on its next step.
				speedDownFrogId = fc.frogId;
				clickedSpeedDown1 = true;
				
				break;
				
			case "SpeedDown2" :
				
				speedDownFrogId = fc.frogId;
				clickedSpeedDown2 = true;
				
				break;
				
			case "SpeedDown3" :
				
				speedDownFrogId = fc.frogId;
				clickedSpeedDown3 = true;
				
				break;
				
			case "Net1" :
				
				netFrogId = fc.frogId;
				clickedNet1 = true;
				
				break;
				
			case "Net2" :
				
				netFrogId = fc.frogId;
				clickedNet2 = true;
				
				break;
				
			case "Net3" :
				
				netFrogId = fc.frogId;
				clickedNet3 = true;
				
				break;
				
			case "Little1" :
				
				littleFrogId = fc.frogId;
				clickedLittle1 = true;
				
				break;
				
			case "Little2" :
				
				littleFrogId = fc.frogId;
				clickedLittle2 = true;
				
				break;
				
			case "Little3" :
				
				littleFrogId = fc.frogId;
				clickedLittle3 = true;
				
				break;
				
			case "Ink1" :
				
				inkFrogId = fc.frogId;
				clickedInk1 = true;
				
				break;
				
			case "Ink2" :
				
				inkFrogId = fc.frogId;
				clickedInk2 = true;
				
				break;
				
			case "Ink3" :
				
				inkFrogId = fc.frogId;
				clickedInk3 = true;
				
				break;
			}

			ItemCreateControl.attackFrog.Clear();												// arraylist 1,2,3 중복될 때 값을 지우기 위한 부분
		}
	}
	
	// 아이템 적용 함수
	public void ItemApply(string str) {

		// Called on the victim's controller with a slot action such as "Net2"; the id goes into
		// the shared list at once, and the flags are set only after the delayed check.
		ItemCreateControl.attackFrog.Add(fc.frogId);

		StartCoroutine(TimingForAttakedFrog(str));	
	}
	
	int CheckAttackClickFrog() {
	
		int result = 0;

		return result;
	}

	// 멀티용 아이템 적용 함수
	public void ItemApplyforMultiPlayer(string str, int attackedFrogId) {

		// Receiving side of ItemApply: stores the victim id and sets the static clicked flag,
		// without the delay or the first-frog check; unknown strings do nothing.
		switch(str) {
			
			case "SpeedDown1" :
			
				speedDownFrogId = attackedFrogId;
				clickedSpeedDown1 = true;
				
				break;
				
			case "SpeedDown2" :
			
				speedDownFrogId = attackedFrogId;
				clickedSpeedDown2 = true;
				
				break;
				
			case "SpeedDown3" :

				speedDownFrogId = attackedFrogId;
				clickedSpeedDown3 = true;
				
				break;
				
			case "Net1" :
			
				netFrogId = attackedFrogId;
				
				clickedNet1 = true;
				
				break;
				
			case "Net2" :
			
				netFrogId = attackedFrogId;
				
				clickedNet2 = true;
				
				break;
				
			case "Net3" :
			
				netFrogId = attackedFrogId;
				clickedNet3 = true;

				(GameInfo.gamePlayers[netFrogId].frog.GetComponent(typeof(FrogController)) as FrogController).netStatus = true;
				
				break;
				
			case "Little1" :
			
				littleFrogId = attackedFrogId;
				
				clickedLittle1 = true;
				
				break;
				
			case "Little2" :
			
				littleFrogId = attackedFrogId;

				clickedLittle2 = true;
				
				break;
				
			case "Little3" :
			
				littleFrogId = attackedFrogId;
				clickedLittle3 = true;
				
				break;
				
			case "Ink1" :
			
				inkFrogId = fc.frogId;
				clickedInk1 = true;
				
				break;
				
			case "Ink2" :
			
				inkFrogId = fc.frogId;
				clickedInk2 = true;
				
				break;
				
			case "Ink3" :
			
				inkFrogId = fc.frogId;
				clickedInk3 = true;
				
				break;
			default:
				break;
			}
	}

	// 타겟을 활성화 시키는 함수입니다.
	void ActiveTarget() {

		// Shows child 0 of every Frog-tagged object only when its frog is on track, its player is
		// not finished, it lies more than 0.2 units in front of the main camera and its screen
		// point is inside a fixed 480 by 320 pixel rectangle. Example: a frog projected to (500,
		// 100) is hidden. Every Frog-tagged object needs a FrogController and at least one child.
		GameObject[] go = GameObject.FindGameObjectsWithTag("Frog");

		foreach(GameObject frog in go) {
			fcTemp = frog.GetComponent(typeof(FrogController)) as FrogController;
			
			// A negative or small z means the frog is behind or at the camera, where x and y are
			// not meaningful.
			screenPos = Camera.main.WorldToScreenPoint(frog.transform.position);

			if(!fcTemp.outoftrack && !GameInfo.gamePlayers[fcTemp.frogId].finished  && screenPos.z > 0.2) {
					
				if(screenPos.x > 0 && screenPos.x < 480 && screenPos.y > 0 && screenPos.y < 320) {

					frog.transform.GetChild(0).gameObject.SetActiveRecursively(true);

				} else {

					frog.transform.GetChild(0).gameObject.SetActiveRecursively(false);
				}

			} else {

				frog.transform.GetChild(0).gameObject.SetActiveRecursively(false);
			}
			
		}
	
	}

	// 타겟을 비활성화 시키는 함수입니다.
	void InActiveTarget() {

		// Hides child 0 on every Frog-tagged object, whatever frog it belongs to.
		GameObject[] go = GameObject.FindGameObjectsWithTag("Frog");

		foreach(GameObject frog in go) {
			frog.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		}
	}

	// 해드링으로 다른 맵으로 넘어갈 때 움직이지 못하는 개구리의 타겟과 이름표를 보이지 않게하는 함수 입니다.
	public void CheckRenderStatus(bool boo) {

		// A finished player never gets its target shown again, though its name may still show.
		canShowTarget = boo;
		canShowName = boo;

		if(GameInfo.gamePlayers[fc.frogId].finished) {
			canShowTarget = false;
		}
	}

	// 마우스로 아이템을 클릭했을 때 해당하는 함수
	public void EatItem(int gubun, GameObject obj, int idx, Vector3 pos) {

		// Maps an item box name to its item name; unknown names are ignored. gubun and idx pass
		// through to AddItemToArray.
		string item = obj.name;

		switch(item) {

		case "Super(Clone)":

			AddItemToArray("Super", obj, pos, gubun, idx);
			break;
			
		case "Net(Clone)":

			AddItemToArray("Net", obj, pos, gubun, idx);
			break;
			
		case "SpeedUp(Clone)":

			AddItemToArray("SpeedUp", obj, pos, gubun, idx);
			break;
			
		case "SpeedDown(Clone)":

			AddItemToArray("SpeedDown", obj, pos, gubun, idx);
			break;
			
		case "CureAll(Clone)":

			AddItemToArray("CureAll", obj, pos, gubun, idx);
			break;
			
		case "Little(Clone)":

			AddItemToArray("Little", obj, pos, gubun, idx);
			break;
			
		case "Ink(Clone)":

			AddItemToArray("Ink", obj, pos, gubun, idx);
			break;

		case "Block(Clone)":

			AddItemToArray("Block", obj, pos, gubun, idx);
			break;

		default :
			break;
		}
	}

	// 러그의 블럭 위치 아이템상자에서 획득했을 때 사용되는 함수
	void AddItemToArray(string str, GameObject obj, Vector3 pos, int gubun, int idx) {

		// Plays the pickup sound, stores the item's code, forwards it to peers, draws the icon
		// only when gubun is 0, and asks ItemCreateControl to recreate the box.
		AudioEffectPlayer(2);

		string temp = string.Empty;

		// Codes used throughout: CureAll 0, Little 1, Net 2, SpeedDown 3, SpeedUp 4, Super 5, Ink
		// 6, Block 7; for example "Net" stores "2", which AttackIconHandler later removes.
		switch(str) {

			case "Super" : temp = "5"; break;
			case "Net" : temp = "2"; break;
			case "SpeedUp" : temp = "4"; break;
			case "SpeedDown" : temp = "3"; break;
			case "CureAll" : temp = "0"; break;
			case "Little" : temp = "1"; break;
			case "Ink" : temp = "6"; break;
			case "Block" : temp = "7"; break;

			default : break;
		}

		// The code goes to player idx, who may be a player other than this frog.
		GameInfo.gamePlayers[idx].items.Add(temp);
		NetworkProcessAddItems(idx, str);

		if(gubun == 0) {
			iic.DrawIcons(obj.name);
		}
		
		icc.ItemReCreate(obj, pos, obj.name, idx);

	}

	// item 아이템 상자와 리틀 효과가 있는 개구리가 부딛혔을 때 아이템을 제거시키는 함수 입니다.
	// 제가 함수는 memo 라는 프레임 자식에서 나오므로 if(fc.frogId == idx) 예외처리를 하는 것입니다.
	public void AddItemForException(string str, Vector3 pos, int idx) {
		// Acts only when idx is this frog; str is added to the items list and passed to DrawIcons
		// unchanged.
		if(fc.frogId == idx) {

			AudioEffectPlayer(2);
			
			GameInfo.gamePlayers[idx].items.Add(str);
			iic.DrawIcons(str);
		}
	}

	/// <summary>
	/// 아이템 획득 시 아이템 상태 체크를 위한 함수, 자기자신만 체크하기 위함.
	/// 타 스피드다운 같은 경우 사용중인 함수에서 직접 체크 함
	/// </summary>
	public bool ItemStatus(string str) {

		// For Super and SpeedUp it reports this frog's FrogController status; for SpeedDown and
		// Net it reports whether any of the three slots is armed; any other string returns false.
		bool result = false;

		switch(str) {

			case "Super" : 
				result = fc.superStatus;
				break;

			case "SpeedUp" :
				result = fc.speedUpStatus;
				break;

			case "SpeedDown" :

				if(speedDown1 || speedDown2 || speedDown3) {
					result = true;
				}
				break;

			case "Net" :
				if(net1 || net2 || net3) {
					result = true;
				}
				break;

			case "little" :
				break;
		}

		return result;
	}

	/// <summary>
	/// 각 아이템 획득 시 개구리 actor 동작 및 이팩트 on/off
	/// </summary>
	public void ItemStatusManage(string str, string tagName) {
		
		// str must contain an underscore: it is split on '_' and the second part chooses the case,
		// so "Icon_Net(Clone)" selects "Net(Clone)". tagName names the icon slot, "ItemIcon1" to
		// "ItemIcon3".
		FrogController fcControl = this.GetComponent(typeof(FrogController)) as FrogController;
		
		string[] item = str.Split('_');
		
		switch(item[1]) {
			
			case "Super(Clone)":
				
				// Super and speed-up interact: activating Super while speed-up runs sets
				// speedUpTime to 8.0 first.
				if(fcControl.speedUpStatus) {
					fcControl.speedUpTime = 8.0f;
				}
				
				fcControl.superStatus = true;

				GameInfo.gamePlayers[fc.frogId].items.Remove("5");

				// wifi and online run the same two helper calls: status first, then removal of the
				// item code.
				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

					switch(GameInfo.MultiPlayerMode) {

					case GameInfo.MultiPlayerModes.wifi:
						
						SetupEN.ItemStausManageMultiPlayer("5",fc.frogId);

						SetupEN.removeItems(fc.frogId,"5");
						break;
						
					case GameInfo.MultiPlayerModes.online :

						SetupEN.ItemStausManageMultiPlayer("5",fc.frogId);

						SetupEN.removeItems(fc.frogId,"5");
						break;
						
					case GameInfo.MultiPlayerModes.blueTooth :

						BTSetupEN.BTItemStausManageMultiPlayer("5",fc.frogId);

						BTSetupEN.BTremoveItems(fc.frogId, "5");
						break;

					default:
						break;
					}
				}


				AudioEffectPlayer(3);

				break;
				
			case "SpeedUp(Clone)":
				
				// The mirror case: SpeedUp while Super runs sets superStatusTime to 8.0.
				if(fcControl.superStatus) {
					fcControl.superStatusTime = 8.0f;
				}
				
				fcControl.speedUpStatus = true;
				
				GameInfo.gamePlayers[fc.frogId].items.Remove("4");

				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
					switch(GameInfo.MultiPlayerMode) {
							
					case GameInfo.MultiPlayerModes.wifi:
							
						SetupEN.ItemStausManageMultiPlayer("4",fc.frogId);
							
						SetupEN.removeItems(fc.frogId,"4");
						break;
							
					case GameInfo.MultiPlayerModes.online :
							
						SetupEN.ItemStausManageMultiPlayer("4",fc.frogId);
							
						SetupEN.removeItems(fc.frogId,"4");
						break;
							
					case GameInfo.MultiPlayerModes.blueTooth :
							
						BTSetupEN.BTItemStausManageMultiPlayer("4",fc.frogId);
							
						BTSetupEN.BTremoveItems(fc.frogId, "4");
						break;
							
					default:
							break;
					}
				}

				
				AudioEffectPlayer(6);

				break;

			case "Block(Clone)":

				// Block sets both the one-shot create flag and the status on this frog's
				// controller, then consumes code "7".
				fcControl.blockCreateOne = true;
				fcControl.blockStatus = true;
				
				GameInfo.gamePlayers[fc.frogId].items.Remove("7");
				
				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {
					switch(GameInfo.MultiPlayerMode) {
						
					case GameInfo.MultiPlayerModes.wifi:
						
						SetupEN.ItemStausManageMultiPlayer("7",fc.frogId);
						
						SetupEN.removeItems(fc.frogId,"7");
						break;
						
					case GameInfo.MultiPlayerModes.online :
						
						SetupEN.ItemStausManageMultiPlayer("7",fc.frogId);
						
						SetupEN.removeItems(fc.frogId,"7");
						break;
						
					case GameInfo.MultiPlayerModes.blueTooth :
						
						BTSetupEN.BTItemStausManageMultiPlayer("7",fc.frogId);
						
						BTSetupEN.BTremoveItems(fc.frogId, "7");
						break;
						
					default:
						break;
					}
				}
				
				AudioEffectPlayer(6);
				
				break;

			case "SpeedDown(Clone)" :
				
				// First tap arms the slot; a second tap while it is still armed cancels it and
				// consumes the item through AttackIconHandler with gubun 2. Example: tap 1 gives
				// count 1 and speedDown1 true; tap 2 gives count 2, disarms, hides markers, and
				// removes the icon and code "3".
				if(tagName == "ItemIcon1") {
					
					speedDownCount1++;
					
					if(speedDownCount1 == 1) {
						speedDown1 = true;
					
					} else if(speedDown1  && speedDownCount1 >= 2) {
						
						speedDown1 = false;
						InActiveTarget();
						speedDownCount1 = 0;
						speedDownIconColor1 = false;
						speedDownShowTime1 = 0;

						AttackIconHandler("SpeedDown", "ItemIcon1", 2);
					}

				} 
				
				if(tagName == "ItemIcon2") {
					
					speedDownCount2++;
					
					if(speedDownCount2 == 1) {
						speedDown2 = true;
						
					} else if(speedDown2  && speedDownCount2 >= 2) {
						
						speedDown2 = false;
						InActiveTarget();
						speedDownCount2 = 0;
						speedDownIconColor2 = false;
						speedDownShowTime2 = 0;

						AttackIconHandler("SpeedDown", "ItemIcon2", 2);
					}
					
				} 
				
				if(tagName == "ItemIcon3") {
					
					speedDownCount3++;
				
					if(speedDownCount3 == 1) {
						speedDown3 = true;
						
					} else if(speedDown3  && speedDownCount3 >= 2) {
					
						speedDown3 = false;
						InActiveTarget();
						speedDownCount3 = 0;
						speedDownIconColor3 = false;
						speedDownShowTime3 = 0;

						AttackIconHandler("SpeedDown", "ItemIcon3", 2);
					}
				}

				break;

			case "Net(Clone)" :
				
				// Net slots follow the same two-tap rule.
				if(tagName == "ItemIcon1") {
					
					netCount1++;
				
					if(netCount1 == 1) {
						net1 = true;
						
					} else if(net1 && netCount1 == 2) {
						
						net1 = false;
						InActiveTarget();
						netIconColor1 = false;
						netTargetShowTime1 = 0;
						netCount1 = 0;

						AttackIconHandler("Net", "ItemIcon1", 2);
					}
					
				} 
				
				if(tagName == "ItemIcon2") {
					
					netCount2++;
					
					if(netCount2 == 1) {
						net2 = true;
						
					} else if(net2 && netCount2 == 2) {
						
						net2 = false;
						InActiveTarget();
						netIconColor2 = false;
						netTargetShowTime2 = 0;
						netCount2 = 0;

						AttackIconHandler("Net", "ItemIcon2", 2);
					}
				} 
				
				if(tagName == "ItemIcon3") {
					
					netCount3++;
					
					if(netCount3 == 1) {
						net3 = true;
						
					} else if(net3 && netCount3 == 2) {
						
						net3 = false;
						InActiveTarget();
						netIconColor3 = false;
						netTargetShowTime3 = 0;
						netCount3 = 0;

						AttackIconHandler("Net", "ItemIcon3", 2);
					}
				}

				break;

			case "CureAll(Clone)" :
				
				// CureAll is a self item: it sets cureAllStatus, consumes code "0" and plays its
				// sound.
				fcControl.cureAllStatus = true;

				GameInfo.gamePlayers[fc.frogId].items.Remove("0");

				if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
				{
				
				switch(GameInfo.MultiPlayerMode) {
						
					case GameInfo.MultiPlayerModes.wifi:
			
						SetupEN.ItemStausManageMultiPlayer("0",fc.frogId);

						SetupEN.removeItems(fc.frogId,"0");
						break;
						
					case GameInfo.MultiPlayerModes.online :
						
						SetupEN.ItemStausManageMultiPlayer("0",fc.frogId);
						
						SetupEN.removeItems(fc.frogId,"0");
						break;
						
					case GameInfo.MultiPlayerModes.blueTooth :

						BTSetupEN.BTItemStausManageMultiPlayer("0",fc.frogId);

						BTSetupEN.BTremoveItems(fc.frogId, "0");
						break;

						default:
						break;
					}
				}

				AudioEffectPlayer(0);

				break;
				
			case "Little(Clone)" :
				
				// Little slots follow the same two-tap rule; a cancel consumes code "1".
				if(tagName == "ItemIcon1") {
					
					littleCount1++;
					
					if(littleCount1 == 1) {
						little1 = true;
						
					} else if(little1 && littleCount1 == 2) {
						
						InActiveTarget();

						little1 = false;
						littleIconColor1 = false;
						littleTargetShowTime1 = 0;
						littleCount1 = 0;

						AttackIconHandler("Little", "ItemIcon1", 2);
					}
					
				} 
				
				if(tagName == "ItemIcon2") {
					
					littleCount2++;
					
					if(littleCount2 == 1) {
						little2 = true;
						
					} else if(little2 && littleCount2 == 2) {
						
						InActiveTarget();

						little2 = false;
						littleIconColor2 = false;
						littleTargetShowTime2 = 0;
						littleCount2 = 0;

						AttackIconHandler("Little", "ItemIcon2", 2);
					}
				} 
				
				if(tagName == "ItemIcon3") {
					
					littleCount3++;
					
					if(littleCount3 == 1) {
						little3 = true;
						
					} else if(little3 && littleCount3 == 2) {
						
						InActiveTarget();

						little3 = false;
						littleIconColor3 = false;
						littleTargetShowTime3 = 0;
						littleCount3 = 0;

						AttackIconHandler("Little", "ItemIcon3", 2);
					}
				}

				break;
				
			case "Ink(Clone)" :
				
				// Ink slots follow the same two-tap rule; a cancel consumes code "6".
				if(tagName == "ItemIcon1") {
					
					inkCount1++;
					
					if(inkCount1 == 1) {
						ink1 = true;
						
					} else if(ink1 && inkCount1 == 2) {
						
						InActiveTarget();

						ink1 = false;
						inkIconColor1 = false;
						inkTargetShowTime1 = 0;
						inkCount1 = 0;

						AttackIconHandler("Ink", "ItemIcon1", 2);
					}
				} 
				
				if(tagName == "ItemIcon2") {
					
					inkCount2++;
					
					if(inkCount2 == 1) {
						ink2 = true;
						
					} else if(ink2 && inkCount2 == 2) {
						
						InActiveTarget();

						ink2 = false;
						inkIconColor2 = false;
						inkTargetShowTime2 = 0;
						inkCount2 = 0;

						AttackIconHandler("Ink", "ItemIcon2", 2);
					}
				} 
				
				if(tagName == "ItemIcon3") {
					
					inkCount3++;
					
					if(inkCount3 == 1) {
						ink3 = true;
						
					} else if(ink3 && inkCount3 == 2) {
						
						InActiveTarget();

						ink3 = false;
						inkIconColor3 = false;
						inkTargetShowTime3 = 0;
						inkCount3 = 0;

						AttackIconHandler("Ink", "ItemIcon3", 2);
					}
				}

				break;
				
		}
		
	}

	//공격 아이템 처리 함수
	void AttackIconHandler(string str, string tagName, int gubun) {

		// Consumes one targeted item: gubun 1 plays that item's hit sound and gubun 2 the shared
		// cancel sound; then it deletes the icon in slot tagName and removes the item code locally
		// and on peers. Any other str does nothing.
		if(str == "Net") {
			
			if(gubun == 1) {
				AudioEffectPlayer(8);
			} else if(gubun == 2) {
				AudioEffectPlayer(1);
			}
			
			iic.DeleteIcons("Icon_Net(Clone)", tagName);
			
			GameInfo.gamePlayers[fc.frogId].items.Remove("2");
			NetworkProcessRemoveItems(fc.frogId,"2");
			
		} else if(str == "Little") {
			
			if(gubun == 1) {
				AudioEffectPlayer(5);
			} else if(gubun == 2) {
				AudioEffectPlayer(1);
			}
			
			iic.DeleteIcons("Icon_Little(Clone)", tagName);
			
			GameInfo.gamePlayers[fc.frogId].items.Remove("1");
			NetworkProcessRemoveItems(fc.frogId,"1");
			
		} else if(str == "SpeedDown") {
			
			if(gubun == 1) {
				AudioEffectPlayer(4);
			} else if(gubun == 2) {
				AudioEffectPlayer(1);
			}
			
			iic.DeleteIcons("Icon_SpeedDown(Clone)", tagName);
			
			GameInfo.gamePlayers[fc.frogId].items.Remove("3");
			NetworkProcessRemoveItems(fc.frogId,"3");
			
		} else if(str == "Ink") {
			
			if(gubun == 1) {
				AudioEffectPlayer(4);
			} else if(gubun == 2) {
				AudioEffectPlayer(1);
			}
			
			iic.DeleteIcons("Icon_Ink(Clone)", tagName);
			
			GameInfo.gamePlayers[fc.frogId].items.Remove("6");
			NetworkProcessRemoveItems(fc.frogId,"6");
			
		}
	}

	// 키보드로 아이템을 사용할 때 origin 정보를 얻는 함수 입니다.
	public void ExecuteItem(int code, int idx) {

		// idx above 4 means a self item for this frog; otherwise idx is the victim's index in
		// gamePlayers and code selects a targeted item. Codes match AddItemToArray.
		if(idx > 4) {
			// 자기가 눌렀을 경우 idx=0
			FrogController fcControl = GameInfo.gamePlayers[fc.frogId].frog.GetComponent(typeof(FrogController)) as FrogController;
			switch (code) {
				
				// Self items mirror ItemStatusManage but use NetworkProcessRemoveItems instead of
				// the status-forwarding calls.
				case 5 :						// 슈퍼 아이템 획득

					if (fcControl.speedUpStatus) {
						fcControl.speedUpTime = 8.0f;
					}

					fcControl.superStatus = true;
					
					GameInfo.gamePlayers[fc.frogId].items.Remove("5");
					NetworkProcessRemoveItems(fc.frogId,"5");

					AudioEffectPlayer(3);

					break;
				
				case 4 :						// 스피드업 아이템 획득
					
					if (fcControl.superStatus) {
						fcControl.superStatusTime = 8.0f;
					}

					fcControl.speedUpStatus = true;
					
					GameInfo.gamePlayers[fc.frogId].items.Remove("4");
					NetworkProcessRemoveItems(fc.frogId,"4");

					AudioEffectPlayer(6);

					break;

				case 0 :						// 큐어 아이템 획득

					fcControl.cureAllStatus = true;

					GameInfo.gamePlayers[fc.frogId].items.Remove("0");
					NetworkProcessRemoveItems(fc.frogId,"0");

					AudioEffectPlayer(0);

					break;

				case 7 :						// 블록 아이템 획득
					
					fcControl.blockCreateOne = true;
					fcControl.blockStatus = true;

					GameInfo.gamePlayers[fc.frogId].items.Remove("7");
					NetworkProcessRemoveItems(fc.frogId,"7");

					AudioEffectPlayer(6);

					break;
			}
			
		} else {

			// 자신이 아니라 적을 대상으로 한 아이템 사용
			FrogController fcControl = GameInfo.gamePlayers[idx].frog.GetComponent(typeof(FrogController)) as FrogController;


			switch (code) {
				
				case 3:
					
				// Speed-down applies to the victim unless beAttackStatus is set. In that case it
				// goes to the first other player in array order with ranking 2, 3 or 4 who is not
				// protected. Example: victim 1 protected, player 0 ranked 1, player 2 ranked 3 and
				// unprotected, so player 2 is slowed. If nobody qualifies, the item stays, though
				// the sound still plays.
				if(!fcControl.outoftrack) {

					if(!fcControl.beAttackStatus) {

						fcControl.speedDownStatus = true;
						
						GameInfo.gamePlayers[fc.frogId].items.Remove("3");					// 적용되었을 때 개구리 아이템상태 사라짐
						NetworkProcessRemoveItems(fc.frogId,"3");

					} else {

						bool flag = true;
						
						for(int i = 0; i < GameInfo.gamePlayers.Length; i++) {

							if(i != idx && flag) {

								FrogController tfc = GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController;

								if(GameInfo.gamePlayers[i].ranking == 2) {

									if(!tfc.beAttackStatus) {

										flag = false;
										tfc.speedDownStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("3");			// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"3");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 3) {

									if(!tfc.beAttackStatus) {

										flag = false;
										tfc.speedDownStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("3");			// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"3");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 4) {

									if(!tfc.beAttackStatus) {

										flag = false;
										tfc.speedDownStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("3");			// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"3");
										break;
									}
								}
								
							}
							
						} // for
					}

					AudioEffectPlayer(4);
				}

				break;
					
			case 2:
					
				// For a protected victim the net goes to another player ranked 2 to 4 who is
				// unprotected and playing "landing". Otherwise it hits the victim directly only
				// when netStatus is false and checkTrack is true.
				if(!fcControl.outoftrack) {		// 개구리가 해드링 되거나 아웃될 때 넷을 사용할 수 없음.

					if(fcControl.beAttackStatus) {

						bool flag = true;
						
						for(int i = 0; i < GameInfo.gamePlayers.Length; i++) {

							if(i != idx && flag) {

								FrogController tfc = GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController;
								bool boo = GameInfo.gamePlayers[i].frog.animation.IsPlaying("landing");		// landing 애니매이션을 플레이 중일 때 네트에 걸리게 하기

								if(GameInfo.gamePlayers[i].ranking == 2) {

									if(!tfc.beAttackStatus && boo) {

										tfc.netStatus = true;
										flag = false;
										
										// frogNetOne lets only one FrogNetControl run until
										// DelayTimingNet has spawned the net.
										if(frogNetOne) {
											frogNetOne = false;
											FrogNetControl(i);
										}
										
										GameInfo.gamePlayers[fc.frogId].items.Remove("2");				// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"2");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 3) {

									if(!tfc.beAttackStatus && boo) {

										tfc.netStatus = true;
										flag = false;
										
										if(frogNetOne) {
											frogNetOne = false;
											FrogNetControl(i);
										}

										GameInfo.gamePlayers[fc.frogId].items.Remove("2");				// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"2");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 4) {

									if(!tfc.beAttackStatus && boo) {

										tfc.netStatus = true;
										flag = false;
										
										if(frogNetOne) {
											frogNetOne = false;
											FrogNetControl(i);
										}

										GameInfo.gamePlayers[fc.frogId].items.Remove("2");				// 적용되었을 때 개구리 아이템상태 사라짐
										NetworkProcessRemoveItems(fc.frogId,"2");
										break;
									}
								}
								
							}
							
						} // for
						
					} else if(!fcControl.netStatus && fcControl.checkTrack) {			// netStatus와 체크트릭은 중복되면 값이 꼬임으로 프로그램이 이상하게 동작할 수 있어 각각 if문으로 비교합니다.

						// In the direct case the item is removed only when frogNetOne allowed the
						// throw.
						fcControl.netStatus = true;

						if (frogNetOne) {
							frogNetOne = false;
							FrogNetControl(idx);
							
						GameInfo.gamePlayers[fc.frogId].items.Remove("2");
						NetworkProcessRemoveItems(fc.frogId,"2");
					}

					}
					
					AudioEffectPlayer(8);
				}

				break;
					
			case 1:
					
				// Little uses the same redirect for a protected victim; an unprotected victim gets
				// littleStatus directly.
				if(!fcControl.outoftrack) {

					if(fcControl.beAttackStatus) {

						bool flag = true;
						
						for(int i = 0; i < GameInfo.gamePlayers.Length; i++) {

							if(i != idx && flag) {

								FrogController tfc = GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController;
								
								if(GameInfo.gamePlayers[i].ranking == 2) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).littleStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("1");
										NetworkProcessRemoveItems(fc.frogId,"1");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 3) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).littleStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("1");
										NetworkProcessRemoveItems(fc.frogId,"1");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 4) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).littleStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("1");
										NetworkProcessRemoveItems(fc.frogId,"1");
										break;
									}
								}
								
							}
							
						} // for
						
					} else {

						fcControl.littleStatus = true;
						
						GameInfo.gamePlayers[fc.frogId].items.Remove("1");
						NetworkProcessRemoveItems(fc.frogId,"1");

					}
					
					AudioEffectPlayer(5);
				}
					
				break;
					
				case 6:
					
				// Ink uses the same redirect and direct rule with inkStatus and code "6".
				if(!fcControl.outoftrack) {

					if(fcControl.beAttackStatus) {

						bool flag = true;
						
						for(int i = 0; i < GameInfo.gamePlayers.Length; i++) {

							if(i != idx && flag) {

								FrogController tfc = GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController;
								
								if(GameInfo.gamePlayers[i].ranking == 2) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).inkStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("6");
										NetworkProcessRemoveItems(fc.frogId,"6");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 3) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).inkStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("6");
										NetworkProcessRemoveItems(fc.frogId,"6");
										break;
									}

								} else if(GameInfo.gamePlayers[i].ranking == 4) {

									if(!tfc.beAttackStatus) {

										flag = false;
										(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController).inkStatus = true;
										GameInfo.gamePlayers[fc.frogId].items.Remove("6");
										NetworkProcessRemoveItems(fc.frogId,"6");
										break;
									}
								}
								
							}
							
						} // for
						
					} else {

						fcControl.inkStatus = true;

						GameInfo.gamePlayers[fc.frogId].items.Remove("6");
						NetworkProcessRemoveItems(fc.frogId,"6");

					}
					
					AudioEffectPlayer(5);
				}
					
				break;

			}	
		}

	} // function

	void AudioEffectPlayer(int num) {

	

		// Full effect volume when CheckGamePlayer is true for this frog, half otherwise; for
		// example fxVolume 0.8 plays at 0.4. The object needs an AudioSource, and num must be a
		// valid index into _effectSounds.item.
		if(GameInfo.CheckGamePlayer(fc.frogId)) {

			audio.volume = GameInfo.fxVolume;
		
		} else {

			audio.volume = GameInfo.fxVolume * 0.5f;
		}
		
		audio.clip = _effectSounds.item[num];
		audio.Play();

	}

	void NetworkProcessRemoveItems(int localFrogId, string localAction) {

		// Removes an item code on peers; wifi and online use the same helper call.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				
					SetupEN.removeItems(localFrogId, localAction);
			
					break;
			
				case GameInfo.MultiPlayerModes.online :
			
					SetupEN.removeItems(localFrogId, localAction);
			
					break;

				case GameInfo.MultiPlayerModes.blueTooth :

					BTSetupEN.BTremoveItems(localFrogId, localAction);

					break;

			}

		}

	}
	void NetworkProcessAddItems(int localFrogId, string localAction) {

		// Adds an item code on peers for wifi and online; the Bluetooth case sends nothing.
		if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) {

			switch(GameInfo.MultiPlayerMode) {

				case GameInfo.MultiPlayerModes.wifi :
				
					SetupEN.AddItems(localFrogId, localAction);
			
					break;
			
				case GameInfo.MultiPlayerModes.online :
			
				SetupEN.AddItems(localFrogId, localAction);
			
					break;

				case GameInfo.MultiPlayerModes.blueTooth :


					break;

			}

		}
	}

	// 튜토리얼에서 사용되는 타겟팅 함수
	public void ForTutorial() {
		
		// Uses whichever Frog-tagged object FindWithTag returns first.
		GameObject go = GameObject.FindWithTag("Frog");
		StartCoroutine(TargetForTutorial(go));

	}

	IEnumerator TargetForTutorial(GameObject obj) {

		bool tmpVal = true;

		// Same visibility rule as ActiveTarget without the track and finish checks; the loop
		// yields once per frame and ends after the first frame in which the race mode is no longer
		// tutorial, leaving the last visibility state in place.
		while(tmpVal) {

			Vector3 tmpPos = Camera.main.WorldToScreenPoint(obj.transform.position);
			
			if(tmpPos.z > 0.2) {
				
				if(tmpPos.x > 0 && tmpPos.x < 480 && tmpPos.y > 0 && tmpPos.y < 320) {

					obj.transform.GetChild(0).gameObject.SetActiveRecursively(true);

				} else {

					obj.transform.GetChild(0).gameObject.SetActiveRecursively(false);
				}

				
			} else {

				obj.transform.GetChild(0).gameObject.SetActiveRecursively(false);
				
			}

			yield return true;
			
			if(GameInfo.RaceMode != GameInfo.RaceModes.tutorial) {
				tmpVal = false;
			}
		}
	}

	// 그물 튜토리얼 (튜토리얼에서 사용되는 함수)
	public void ApplyTutorialItem() {

		// Sets up net slot 1 as hit with this frog as victim, as ItemApply would but without the
		// delay or the first-frog check.
		netFrogId = fc.frogId;
		clickedNet1 = true;
		print("Net1: " + netFrogId);

	}
}
