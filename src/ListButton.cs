/*
 * Drives one shop list button. Each frame, Update refreshes that entry's level and price texts and
 * greys out or re-enables the button, and onClick acts on that state. Entries "shop1" to "shop4"
 * spend points and raise the matching shopLv entry, while "iap1" to "iap5" start a store purchase
 * through GoogleIAB. Update and onClick share state through PlayerData.Instance, the Master-tagged
 * object and onClickEnable, which Update writes and onClick reads. For "shop1", Start also begins
 * a tutorial pulse that Update ends once the shop1 level passes 5.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class ListButton : MonoBehaviour {
	/// <summary>
	/// Written every frame by buttonEna and buttonDis; onClick does nothing while it is false.
	/// </summary>
	public bool onClickEnable=true;
	public string listName;
	public string iOSname;
	/// <summary>
	/// Counted down by one per Update, so it counts frames rather than seconds; with the default
	/// 30, clicks during the first 30 frames are ignored.
	/// </summary>
	public int touchEnableTimer=30;
	/// <summary>
	/// True while the shop1 tutorial pulse is running; Update uses it to decide when to hand the
	/// tutorial on to the next step.
	/// </summary>
	public bool tutoTween=false;

	void Start(){
		// Only the shop1 button gets the pulse, and only when the tutorial step is still 0.
		if (listName == "shop1" && PlayerData.Instance.tutoNo == 0) {
			GameObject listButton = GameObject.Find ("Button_" + listName);
			iTween.ScaleTo (listButton,
				iTween.Hash (
					"time",
					0.3f,
					"x",
					0.85f,
					"y",
					0.85f,
					"looptype",
					"pingPong",
					"easeType",
					"linear")
			);
			tutoTween = true;
		}
	}
	void Update () {
		// The Master is looked up by tag on every frame and supplies prices, level caps and
		// affordability checks.
		GameObject master = GameObject.FindGameObjectWithTag ("Master");
		Master master_i = master.GetComponent<Master>();

		touchEnableTimer -= 1;

		if (listName == "shop1") {
			if (tutoTween) {
				// The tutorial ends when shop1 reaches level 6. It saves tutoNo 1, stops all
				// tweens, resets this button's scale and starts pulsing the retry and back
				// buttons.
				if (PlayerData.Instance.shopLv ["shop1lv"] > 5) {
					tutoTween=false;
					PlayerData.Instance.tutoNo=1;
					PlayerData.Instance.Save();
					iTween.Stop();
					GameObject listButton = GameObject.Find ("Button_" + listName);
					listButton.transform.localScale = new Vector2 (0.8f,0.8f);
					GameObject retryButton = GameObject.Find ("ButtonRetry");
					iTween.ScaleTo (retryButton,
						iTween.Hash (
							"time",
							0.3f,
							"x",
							1.85f,
							"y",
							1.85f,
							"looptype",
							"pingPong",
							"easeType",
							"linear")
					);
					GameObject backButton = GameObject.Find ("ShopBack");
					iTween.ScaleTo (backButton,
						iTween.Hash (
							"time",
							0.3f,
							"x",
							1.8f,
							"y",
							1.8f,
							"looptype",
							"pingPong",
							"easeType",
							"linear")
					);
					GameObject shopButton = GameObject.Find ("ButtonShop");
					iTween.Stop (shopButton,"scale");
					shopButton.transform.localScale=new Vector2(1.3f,1.3f);
				}
			} else {
				// Outside the tutorial, once Master reports nothing affordable for the current
				// points, the shop button stops pulsing and is held at scale 1.3.
				if (master_i.checkCanBuy (PlayerData.Instance.point) == false) {
					GameObject shopButton = GameObject.Find ("ButtonShop");
					iTween.Stop (shopButton,"scale");
					shopButton.transform.localScale=new Vector2(1.3f,1.3f);
				}
			}
		}

		switch (listName) {

		case "shop1":
		case "shop2":
		case "shop3":
		case "shop4":
			GameObject textLv = GameObject.Find ("Text_Lv_" + listName);
			// Levels are keyed by entry name plus "lv", so "shop2" reads "shop2lv".
			string lvText = "Lv."+PlayerData.Instance.shopLv [listName + "lv"];
			textLv.GetComponent<Text> ().text = lvText;

			int price = master_i.getPrice (listName);

			GameObject textPrice = GameObject.Find ("Text_Price_" + listName);
			string priceText = master_i.round(price)+"";
			textPrice.GetComponent<Text> ().text = priceText;



			// The level-cap check comes first, so an entry at its cap shows "MAX!" whatever the
			// points are. Otherwise price 120 with 100 points disables the button, while an equal
			// price and point count counts as affordable.
			if (PlayerData.Instance.shopLv [listName + "lv"] >= master_i.getLvMax (listName)) {
				buttonDis (listName);
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = "MAX!";
				textPrice.GetComponent<Text> ().text = priceText;
			} else if (price > PlayerData.Instance.point) {
				buttonDis (listName);
				Color color = textPrice.GetComponent<Text> ().color;
				color.r = 0.6117647f;
				color.g = 0;
				color.b = 0.0392156863f;
				textPrice.GetComponent<Text> ().color = color;
			} else {
				// buttonEna also resets the price text color, which undoes the tint from the
				// unaffordable branch once points suffice.
				buttonEna (listName);
			}





			break;

		case "iap1":
			// The store price is shown only once the price table holds this product's key; until
			// then the text is left unchanged.
			if (GlobalData.Instance.shopPrice.ContainsKey("nz.co.quanefen.tamablock."+listName)) {
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = GlobalData.Instance.shopPrice ["nz.co.quanefen.tamablock."+listName];
				textPrice.GetComponent<Text> ().text = priceText;
			}
			// The button is disabled when shop1 level plus 10 would pass the cap. For example,
			// level 95 with cap 100 gives 105 and disables it, while level 90 gives 100 and stays
			// enabled.
			if (PlayerData.Instance.shopLv ["shop1lv"] + 10 > master_i.getLvMax ("shop1")) {
				buttonDis (listName);
			} else {
				buttonEna (listName);
			}
			break;		
		case "iap2":
			if (GlobalData.Instance.shopPrice.ContainsKey("nz.co.quanefen.tamablock."+listName)) {
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = GlobalData.Instance.shopPrice ["nz.co.quanefen.tamablock."+listName];
				textPrice.GetComponent<Text> ().text = priceText;
			}
			// For shop2 the margin is 1 rather than 10.
			if (PlayerData.Instance.shopLv ["shop2lv"] + 1 > master_i.getLvMax ("shop2")) {
				buttonDis (listName);
			} else {
				buttonEna (listName);
			}
			break;		
		case "iap3":
			if (GlobalData.Instance.shopPrice.ContainsKey("nz.co.quanefen.tamablock."+listName)) {
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = GlobalData.Instance.shopPrice ["nz.co.quanefen.tamablock."+listName];
				textPrice.GetComponent<Text> ().text = priceText;
			}
			if (PlayerData.Instance.shopLv ["shop3lv"] + 10 > master_i.getLvMax ("shop3")) {
				buttonDis (listName);
			} else {
				buttonEna (listName);
			}
			break;		
		case "iap4":
			if (GlobalData.Instance.shopPrice.ContainsKey("nz.co.quanefen.tamablock."+listName)) {
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = GlobalData.Instance.shopPrice ["nz.co.quanefen.tamablock."+listName];
				textPrice.GetComponent<Text> ().text = priceText;
			}
			if (PlayerData.Instance.shopLv ["shop4lv"] + 10 > master_i.getLvMax ("shop4")) {
				buttonDis (listName);
			} else {
				buttonEna (listName);
			}
			break;		
		case "iap5":
			if (GlobalData.Instance.shopPrice.ContainsKey("nz.co.quanefen.tamablock."+listName)) {
				textPrice = GameObject.Find ("Text_Price_" + listName);
				priceText = GlobalData.Instance.shopPrice ["nz.co.quanefen.tamablock."+listName];
				textPrice.GetComponent<Text> ().text = priceText;
			}
			// iap5 is disabled if any one of the four shop levels would pass its cap under the
			// same margins.
			if (PlayerData.Instance.shopLv ["shop1lv"] + 10 > master_i.getLvMax ("shop1")
			   ||
			   PlayerData.Instance.shopLv ["shop2lv"] + 1 > master_i.getLvMax ("shop2")
			   ||
			   PlayerData.Instance.shopLv ["shop3lv"] + 10 > master_i.getLvMax ("shop3")
			   ||
			   PlayerData.Instance.shopLv ["shop4lv"] + 10 > master_i.getLvMax ("shop4")) {
				buttonDis (listName);
			} else {
				buttonEna (listName);
			}
			break;		
		}
	}

	public void onClick(){
		Debug.Log("CLICK!!");

		// This early-frame guard runs before any case, so it applies to both point purchases and
		// store purchases.
		if (touchEnableTimer > 0)
		{
			return;
		}

		switch (listName) {
		case "shop1":
		case "shop2":
		case "shop3":
		case "shop4":

			GameObject master = GameObject.FindGameObjectWithTag ("Master");
			Master master_i = master.GetComponent<Master>();

			int price = master_i.getPrice (listName);
		
			// The price is re-read at click time, then deducted and the level raised before a
			// single Save. A saved state therefore always holds both changes.
			if (onClickEnable) {
				Debug.Log ("ListButton onClick "+listName);
				PlayerData.Instance.point -= price;
				PlayerData.Instance.shopLv [listName + "lv"] += 1;
				PlayerData.Instance.Save ();
				master_i.SEPlay ("lvup");
			}
			break;
		case "iap1":
		case "iap2":
		case "iap3":
		case "iap4":
		case "iap5":
			if (onClickEnable) {
				Debug.Log ("ListButton onClick "+listName);
				// The product ID is a fixed prefix plus listName; no local points or levels change
				// here.
				GoogleIAB.purchaseProduct ("nz.co.quanefen.tamablock."+listName);
			}
			break;
		}
	}


	/// <summary>
	/// Sets the button image to white, sets the price text to a fixed color, and enables clicks on
	/// the ListButton found on "Button_" plus the name.
	/// </summary>
	private void buttonEna(string name){
		GameObject button = GameObject.Find ("Button_" + name);
		Image image = button.GetComponent<Image> ();
		Color color = image.color;
		color.r = 1;
		color.g = 1;
		color.b = 1;
		image.color = color;

		GameObject text = GameObject.Find ("Text_Price_"+name);
		color = text.GetComponent<Text> ().color;
		color.r = 0.3019608f;
		color.g = 0.1607843137f;
		color.b = 0.1098039216f;
		text.GetComponent<Text> ().color = color;

		button.GetComponent<ListButton> ().onClickEnable = true;
	}
	/// <summary>
	/// Sets the image to 0.75 grey and blocks clicks, leaving the price text color as it is.
	/// </summary>
	private void buttonDis(string name){
		GameObject button = GameObject.Find ("Button_" + name);
		Image image = button.GetComponent<Image> ();
		Color color = image.color;
		color.r = 0.75f;
		color.g = 0.75f;
		color.b = 0.75f;
		image.color = color;

		button.GetComponent<ListButton> ().onClickEnable = false;
	}
}
