/*
 * MonoBehaviour holder that gives a scene object its own ActionData record.
 */
using UnityEngine;

//**************************************************
/** アクション編曲 Objectクラス（ヘッダに持つデータは切ること）
 */
//**************************************************
public class ActionObject : MonoBehaviour
{
	
	public ActionData Data = new ActionData();		//!<アクションデータ

}
