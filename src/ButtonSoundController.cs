using UnityEngine;

public class ButtonSoundController : MonoBehaviour
{
    public void OnClick()
    {
        Debug.Log("Button sound is Playing!");

        // Posts the Wwise "Button" event on this object when the button is clicked.
        AkSoundEngine.PostEvent("Button", gameObject);
    }
}
