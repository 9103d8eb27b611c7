using UnityEngine;
using System.Collections;


public class Typewriter : MonoBehaviour
{
    public float delay;
    public string fullText;
    private string currentText = string.Empty;

	// Use this for initialization
	void Start ()
    {
	    StartCoroutine(ShowText());
	}
	
    IEnumerator ShowText()
    {
        // One more character is shown each delay, in real time as the explanation runs with time
        // frozen (a delay of 0 is a frame). The bound includes Length, so the last step shows the
        // full text. An empty text yields a single wait.
        for(int i = 0; i <= fullText.Length; i++)
        {
            currentText = fullText.Substring(0, i);
            GetComponent<UnityEngine.UI.Text>().text = currentText;
            yield return new WaitForSecondsRealtime(delay);
        }
    }

}
