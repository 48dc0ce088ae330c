/*
 * Shows an information screen that steps through three messages from MessageResource and then
 * offers a purchase dialog. start() builds the background and the hidden buy dialog, hides the
 * back button, shows the first message, and runs execute() to block input while the background
 * animation plays. button() sends clicks to menuButton while no dialog is open and to
 * buyDialogButton while one is, with bDialog_ set by enableDialog and cleared by disableDialog. A
 * purchase runs requestPayment, which polls PlayBilling and, on an error result, tries a restore
 * before saving the MixMode purchase bit and hiding ads.
 */
using UnityEngine;
using System.Collections;

public class Menu_MixModeInfo : MenuBase
{
	/// <summary>
	/// Equal to the number of message ids; page_ reaching it means every message has been shown.
	/// </summary>
	private const int MAX_PAGE = 3;

	private UILabel label_;
	private MessageResource msgRes_;
	private int[] messages = { 20506, 20507, 20508 };
	private int page_ = 0;
	
	public override void load()
	{
		loadObject("Prefab/Panel_mixmode_infomation", typeof(GameObject));
		loadObject("Prefab/Panel_menu_mix_mode_buy", typeof(GameObject));
	}

	public override void start()
	{
		ppph_ = GameObject.Find("PPPH").GetComponent<PPPH>();
		msgRes_ = MessageResource.Instance;

		bg_ = instantiateObject(0);
		buyDialog_ = instantiateObject(1, false);
		buyDialog_.SetActiveRecursively(false);

		backButton_ = GameObject.Find("Button_back");
		backButton_.SetActiveRecursively(false);

		this.label_ = GameObject.Find("Label_infomation").GetComponent<UILabel>();
		this.label_.text = msgRes_.getMessage(messages[page_]);
		CoroutinePlayer.Instance.StartCoroutine(execute());
	}

	/// <summary>
	/// page_ is raised and clamped to 0–3: pages 1 and 2 fade in their message, and page 3 opens
	/// the buy dialog, which opens again on later presses because the clamp holds page_ at 3.
	/// </summary>
	private IEnumerator nextPage()
	{
		//次のページに表示する値をセットします。
		page_ = Mathf.Clamp(++page_, 0, MAX_PAGE);
		if (page_ < MAX_PAGE)
		{
			string text = msgRes_.getMessage(messages[page_]);
			
			yield return StartCoroutine(fadeLabel(text));
		}
		else
		{
			buyDialog_.SetActiveRecursively(true);
			enableDialog(buyDialog_);
		}
	}

	/// <summary>
	/// Input stays blocked across the 0.2 s fade out, the text swap and the 0.2 s fade in.
	/// </summary>
	private IEnumerator fadeLabel(string text)
	{
		BlockAllIcon.Instance.block(true);
		yield return StartCoroutine(fadeTo(label_, 0.0f, 0.2f));
		label_.text = text;
		yield return StartCoroutine(fadeTo(label_, 1.0f, 0.2f));
		BlockAllIcon.Instance.block(false);
	}

	/// <summary>
	/// Lerps alpha from its current value to the target over time seconds, one step per frame, then
	/// sets the target exactly so the last frame lands on it.
	/// </summary>
	private IEnumerator fadeTo(UILabel label, float toAlpha, float time)
	{
		float from = label_.alpha;
		float startTime = Time.time;
		while(Time.time - startTime <= time)
		{
			float alpha = Mathf.Lerp(from, toAlpha, (Time.time - startTime) / time);
			label_.alpha = alpha;
			yield return 0;
		}
		label_.alpha = toAlpha;
	}

	private IEnumerator button(GameObject caller)
	{
		if (!bDialog_)
		{
			yield return CoroutinePlayer.Instance.StartCoroutine(menuButton(caller));
		}
		else
		{
			yield return CoroutinePlayer.Instance.StartCoroutine(buyDialogButton(caller));
		}
	}

	private IEnumerator menuButton(GameObject caller)
	{
		switch (caller.name)
		{
			case "Button_back":
				playCancelSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(startNextMenu(eMenu.Top));
				break;
			case "Button_next":
				playDecideSE();
				yield return CoroutinePlayer.Instance.StartCoroutine(nextPage());
				break;
			default:
				break;
		}
	}

	private IEnumerator buyDialogButton(GameObject caller)
	{
		buyDialog_.SetActiveRecursively(false);
		disableDialog();
		
		switch (caller.name)
		{
			case "Button_Exit":
				playCancelSE();
				break;
			case "Button_Buy":
				playDecideSE();
				BlockAllIcon.Instance.block(true);
				yield return StartCoroutine(requestPayment(PaymentParameter.MixModeProductID));
				BlockAllIcon.Instance.block(false);
				break;
			default:
				break;
		}
		// The back button is shown again after the dialog closes, whichever button closed it.
		backButton_.SetActiveRecursively(true);
	}

	private IEnumerator requestPayment(string productID)
	{
		bool result = PlayBilling.Buy(productID);

		if(!result)
		{
			yield break;
		}

		// Polls once per frame until Request reports the purchase request has finished.
		while(!PlayBilling.Request())
		{
			yield return 0;
		}

		PlayBilling.ResponseCode code = PlayBilling.GetResponseCode();

		switch(code)
		{
			case PlayBilling.ResponseCode.RESULT_OK:
				SaveData.Instance.getPaymentData().saveBuy(SavePaymentData.eBit.MixMode, true);
				AdView.setVisibility(false);
				break;
			case PlayBilling.ResponseCode.RESULT_ERRO:
				if(PlayBilling.Restore())
				{
					ppph_.playNetworkAnime();
					while(!PlayBilling.GetRestoreRequest())
					{
						yield return 0;
					}
					ppph_.stopNetworkAnime();
					PlayBilling.ResponseCode restoreCode = PlayBilling.GetRestoreResponseCode();
					if(restoreCode == PlayBilling.ResponseCode.RESULT_OK)
					{
						if(PlayBilling.RestoreSignedData(productID))
						{
							SaveData.Instance.getPaymentData().saveBuy(SavePaymentData.eBit.MixMode, true);
							AdView.setVisibility(false);
						}
					}
				}
				break;
			default:
				break;
		}
	}

	private void enableDialog(GameObject dialog)
	{
		bDialog_ = true;
		BlockAllIcon.Instance.block(true);
		Vector3 pos = BlockAllIcon.Instance.transform.position;
		// The old position is kept so disableDialog can put the block back, then the block is
		// moved to 0.01 beyond the dialog's z.
		prevBlockPos_ = pos;
		pos.z = dialog.transform.position.z + 0.01f;
		BlockAllIcon.Instance.setPos(pos);
	}

	private void disableDialog()
	{
		bDialog_ = false;
		BlockAllIcon.Instance.block(false);
		BlockAllIcon.Instance.setPos(prevBlockPos_);
	}

	IEnumerator execute()
	{
		yield return new WaitForSeconds(Fade.Instance.FadeTime / 2); 

		BlockAllIcon.Instance.block(true);
		
		// Waits for the background to exist before playing its animation, then keeps input blocked
		// until the animation stops.
		while(bg_ == null)
		{
			yield return 0;
		}
		bg_.animation.Play();
		while(bg_.animation.isPlaying)
		{
			yield return 0;
		}

		BlockAllIcon.Instance.block(false);
	}

	private GameObject bg_;
	private GameObject buyDialog_;
	private bool bDialog_ = false;
	private GameObject backButton_;
	private Vector3 prevBlockPos_ = Vector3.zero;
	private PPPH ppph_;
}
