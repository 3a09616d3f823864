/*
 * On each enable, reads the Full_App flag, which defaults to false. When it is set, hides the shop
 * button and enables the Classic and X01 buttons; otherwise shows the shop and disables both.
 */
using UnityEngine;

public class MainPanel : MonoBehaviour {
	public UIButton ShopBtn;
	
	public UIButton ClassicBtn;
	public UIButton X01Btn;
	
	private GameManager gameManager;
	
	private void OnEnable() {
		CheckInApp();
	}

	private void CheckInApp() {
		bool pem = PlayerPrefsX.GetBool("Full_App", false);
		
		if(pem) {
			ShopBtn.gameObject.SetActive(false);
			
			ClassicBtn.isEnabled = true;
			X01Btn.isEnabled = true;
		} else {
			ShopBtn.gameObject.SetActive(true);
			
			ClassicBtn.isEnabled = false;
			X01Btn.isEnabled = false;
		}
	}
}
