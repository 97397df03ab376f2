/*
 * Wires the on-screen buttons to building, removing, block selection, jumping and vertical
 * toggling, and each frame syncs the loading screen, current-block icon and movement controls with
 * other components. Drag input is smoothed into dragPos, fed to CustomMouseLook in Update, and
 * cleared in LateUpdate so only the current frame's drag counts. Any touch resets an idle timer,
 * and after 30 seconds without touches ADManger.ShowInterstitial is called.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	public GameObject loadingUI;
	public UITexture curBlockTexture;
	public UIEventListener buildButton;
	public UIEventListener cutButton;
	public UIEventListener blockListButton;
	public UIEventListener jumpButton;
	public UIEventListener downButton;
	public UIEventListener rotateCameraObj;

	NoClipMovement playerMovement;

	public GameObject moveUI;

	float showADTime;
	// Use this for initialization
	void Start () {
		Debug.Log (Mathf.PerlinNoise (0.3f, 0.1f));
		buildButton.onClick += buildButton_OnClick;
		cutButton.onClick += cutButton_OnClick;
		blockListButton.onClick += blockListButton_OnClick;
		jumpButton.onClick += jumpButton_OnClick;
		downButton.onClick += downButton_OnClick;
		rotateCameraObj.onDrag += rotateCameraObj_OnDrag;
		playerMovement = FindObjectOfType(typeof(NoClipMovement)) as NoClipMovement;
	}
	
	// Update is called once per frame
	void Update () {
		if(GenerateNoise.isLoaded)
		{
			loadingUI.SetActive(false);
		}
		if(PlayerScript.inter.currentBlock != null)
		{
			curBlockTexture.gameObject.SetActive(true);
			curBlockTexture.mainTexture = PlayerScript.inter.currentBlock.iconTexture;
		}
		else
		{
			curBlockTexture.gameObject.SetActive(false);
		}

		if(BlockListUI.isShow)
		{
			moveUI.SetActive(false);
		}
		else
		{
			moveUI.SetActive(true);
		}

		CustomMouseLook.ver = dragPos.x;
		CustomMouseLook.hor = dragPos.y;

		//存在触屏操作
		if(Input.touchCount > 0)
		{
			showADTime = Time.time;
		}

		// With a touch at 10 s and none after, the call happens once Time.time passes 40, and then
		// the timer restarts.
		if(Time.time - showADTime > 30)
		{

			ADManger.ShowInterstitial();
			showADTime = Time.time;
		}
	}

	void buildButton_OnClick (GameObject go)
	{
		var pos = PlayerScript.inter.GetBuilePosition(PlayerScript.BuildType.Add);
		StartCoroutine(World.SetBlockWithNewChunk(pos, PlayerScript.inter.currentBlock));
	}

	void cutButton_OnClick (GameObject go)
	{
		var pos = PlayerScript.inter.GetBuilePosition(PlayerScript.BuildType.Remove);
		World.SetBlock(pos, Block.air);
	}

	void blockListButton_OnClick (GameObject go)
	{
		BlockListUI.Show();
	}

	void jumpButton_OnClick (GameObject go)
	{
		playerMovement.Jump();
	}

	void downButton_OnClick (GameObject go)
	{
		playerMovement.upMove = !playerMovement.upMove;
	}


	Vector2 dragPos;
	void rotateCameraObj_OnDrag (GameObject go, Vector2 pos)
	{
		// Moves dragPos toward the drag delta by deltaTime*2 of the gap; at 60 fps that is about a
		// thirtieth per drag event.
		dragPos += (pos - dragPos) *Time.deltaTime * 2;
	}

	void LateUpdate()
	{
		dragPos = Vector2.zero;
	}
}
