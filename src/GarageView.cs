/*
 * Updates the garage screen: the battle-power figure with its difference, an item info panel, a
 * price with its currency icon, and three-colour stat comparison bars. The left and right arrows
 * forward to GarageWin.ChangeItem when Window is assigned.
 */
using UnityEngine;

public class GarageView : WindowView {
	public GameObject matchBt;
	public GameObject[] smallBt;
	
	public GameObject[] bigBt;
	public GameObject[] content;
	
	public ShopItemsCollect[] itemsCollects;//for collect items for show
	
	public UILabel buyNumTxt;
	public GameObject[] unitGO;
	
	public GameObject buyBt;
	public GameObject ownBt;
	
	public GameObject equipBt;
	
	public UILabel itemInfoLabel;


	public UISlider[] slider_yellow;
	public UISlider[] slider_red;
	public UISlider[] slider_blue;

	public UILabel bpLabel;

	/// <summary>
	/// The sign shows curBP minus score. With score 120 and curBP 100 the text is "120(-20)". With
	/// score 100 and curBP 120 it is "100(+20)".
	/// </summary>
	public void SetBPValue(int score,int curBP){
		if(curBP==score){
			bpLabel.text=score.ToString();
		}else if(score>curBP){
			bpLabel.text=score.ToString()+"(-"+(score-curBP).ToString()+")";
		}else{
			bpLabel.text=score.ToString()+"(+"+(curBP-score).ToString()+")";
		}
	}

	public void ShowItemInfo(string info){
		ShowItemInfo(true);
		itemInfoLabel.text=info;
	}

	public void ShowItemInfo(bool vis){
		// This skips the work when the label's active state already matches, then toggles the
		// label's parent and its whole subtree.
		if(itemInfoLabel.gameObject.active==vis) return;
		itemInfoLabel.transform.parent.gameObject.SetActiveRecursively(vis);
	}


	
	public void ShowBuy(int type,int num){
		
		buyNumTxt.text=num.ToString();
		// Only the unit object at index type stays active, so an out-of-range type hides all of
		// them.
		for(int i=0,count=unitGO.Length;i<count;i++){
			if(i==type){
				unitGO[i].SetActiveRecursively(true);
			}else{
				unitGO[i].SetActiveRecursively(false);
			}
		}

	}
	
	public GarageWin Window;
	public void OnChangeLeft(){
		if(Window)
			Window.ChangeItem(true);

	}

	public void OnChangeRight(){
		if(Window)
			Window.ChangeItem(false);
	}

	public void SetSlider(int idx,float cur,float d){
		// Yellow is the shared base, blue the gain and red the loss. With cur 0.5 and d 0.2,
		// yellow is 0.5 and blue 0.7. With d -0.2, yellow is 0.3 and red 0.5.
		if(d>=0f){
			slider_yellow[idx].value = cur;
			slider_blue[idx].value = cur + d;
			slider_red[idx].value = 0f;
		}
		else if(d<0f){
			slider_yellow[idx].value = cur+d;
			slider_blue[idx].value = 0f;
			slider_red[idx].value = cur;
		}
	}


	//Use this for initialization
	void Start () {
		// Sets the captions on the labels inside the match and equip buttons.
		Debug.Log("!! GarageView Start ======");
		matchBt.GetComponentInChildren<UILabel>().text = "比赛";
		equipBt.GetComponentInChildren<UILabel>().text = "装备";
	}


}
