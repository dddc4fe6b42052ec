/*
 * Draws one button that calls a static Java sendNotification method with fixed text and the number
 * 5.
 */
using UnityEngine;




public class TestGUI : MonoBehaviour
{

	void OnGUI(){
		if( GUI.Button(new Rect(5,5,300,100), "Send Notification in 5 seconds")){
			AndroidJavaObject notifier = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");
			notifier.CallStatic("sendNotification", "Test Name", "Test Title", "Test Label", 5);
		}
	}
}
