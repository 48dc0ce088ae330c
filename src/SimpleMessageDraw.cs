/*
 * Shows the message-table text for an id in this object's UILabel.
 */
using UnityEngine;

public class SimpleMessageDraw : MonoBehaviour {

	public void SetMessage(int messageId) {
		GetComponent<UILabel>().text = MessageResource.Instance.getMessage(messageId);
	}
}
