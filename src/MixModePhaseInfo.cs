/*
 * Shows the mix-mode info dialog once, before play. Awake builds the dialog under MenuRoot and
 * hides it. start sets and saves infoSettingFlag, so ActionPhaseMng skips this phase on later
 * starts. It then shows the dialog, blocks the icons at the dialog's depth and routes every button
 * click here. The exit button closes the dialog and requests the Start phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MixModePhaseInfo : PhaseBase
{
	GameObject  m_infoObj;
	
	public override Kind GetKind()
	{
		return Kind.MixMode_Info;
	}
	
	void Awake()
	{
		m_infoObj = (GameObject)Instantiate(Resources.Load("Prefab/Panel_mixmode_act_edit_info_dialog"));
	
		if(m_infoObj)
		{
			//位置情報保存
			Vector3 pos = m_infoObj.transform.localPosition;
			Vector3 scale = m_infoObj.transform.localScale;
			Quaternion rot = m_infoObj.transform.localRotation;
			
			//親を変更する
			m_infoObj.transform.parent = GameObject.FindGameObjectWithTag("MenuRoot").transform;
			
			// Reassigning parent keeps the world transform, so the saved local values are restored
			// to keep the prefab's layout relative to MenuRoot.
			m_infoObj.transform.localPosition = pos;
			m_infoObj.transform.localScale = scale;
			m_infoObj.transform.localRotation = rot;
			
			m_infoObj.SetActiveRecursively(false);
		}
	}
	
	public override void start()
	{
		MixModeParam.instance.selectData.infoSettingFlag = true;
		MixModeParam.instance.saveFileData();
		
		m_infoObj.SetActiveRecursively(true);
	
		BlockAllIcon.Instance.EnableBlock(m_infoObj.transform.position.z);
		
		// Buttons that lack a UIButtonMessage get one. All buttons send clicks to the method named
		// "button" on this object, passing the clicked object.
		UIButton[] buttons = m_infoObj.GetComponentsInChildren<UIButton>();
		foreach(UIButton button in buttons)
		{
			
			UIButtonMessage bm = button.gameObject.GetComponent<UIButtonMessage>();
			if(bm == null)
			{
				bm = button.gameObject.AddComponent<UIButtonMessage>();
			}
			bm.target = this.gameObject;
			bm.trigger = UIButtonMessage.Trigger.OnClick;
			bm.functionName = "button";
		}
	}
	
	IEnumerator button(GameObject caller)
	{
		MyDebugLog.Log(caller.name);
		
		// Only a button named "Button_Exit" reacts; clicks on any other button are ignored.
		switch(caller.name)
		{
		case "Button_Exit":
			Sound.Instance.playSe(SEConfig.Instance.getSE(SEConfig.eSeType.Decide));
			m_infoObj.SetActiveRecursively(false);
			BlockAllIcon.Instance.DenableBlock();
			NextPhase(Kind.Start);
			finish();
			break;
		}
		yield break;
	}
}
