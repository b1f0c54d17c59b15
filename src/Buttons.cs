/*
 * Sends the main menu a message named after Button's enum value, ignoring the case where no
 * receiver handles it.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	public ButtonType Button;

	public void Press(){
		GameManager.mainMenu.SendMessage (Button.ToString (),SendMessageOptions.DontRequireReceiver);
	}
}
