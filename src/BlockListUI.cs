/*
 * Builds a grid of block icons, one per BlockList entry; clicking an icon sets the player's
 * current block and closes the panel. Static Show toggles the panel and Hide closes it, both
 * through the instance stored in Awake, and isShow mirrors that state.
 */
using UnityEngine;

public class BlockListUI : MonoBehaviour {
	static BlockListUI inter = null;
	public static bool isShow;
	public UIGrid itemGrid;
	public UITexture itemAsset;
	void Awake () {
		inter = this;
	}
	// Use this for initialization
	void Start () {
		for(int i = 0;i < BlockList.inter.blockCount; i++)
		{
			var go = NGUITools.AddChild(itemGrid.gameObject, itemAsset.gameObject);
			// The index stored as the name is parsed back in ItemUI_OnClick.
			go.name = i.ToString();
			go.GetComponent<UITexture>().mainTexture = BlockList.inter.GetBlock(i).iconTexture;
			go.GetComponent<UIEventListener>().onClick += ItemUI_OnClick;
		}
		Hide();
	}

	void ItemUI_OnClick (GameObject go)
	{
		PlayerScript.inter.currentBlock = BlockList.inter.GetBlock(int.Parse(go.name));
		Hide();
	}

	// Update is called once per frame
	void Update () {
	
	}


	public static void Show()
	{

		if(!inter.gameObject.activeSelf)
		{
			inter.gameObject.SetActive(true);
			isShow = true;
		}
		else
		{
			Hide();
		}
	}

	public static void Hide()
	{
		inter.gameObject.SetActive(false);
		isShow = false;
	}


}
