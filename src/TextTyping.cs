using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyping : MonoBehaviour {
    
    public Text text;
    int count;
    char[] line;
    public float textSpeed;
    string w = "this is test script.sjkhskjdgajksgdakjgdajkgdjkagdkjagdkagdkjjgakjgkaj";
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartTyping(string s)
    {
        line = s.ToCharArray();
        count = 0;
        text.text = "";
        StartCoroutine(startType(line));      
    }
    /// <summary>
    /// Adds one character each textSpeed seconds; StartTyping clears the text and starts at the
    /// first character.
    /// </summary>
    IEnumerator startType(char[] s)
    {
        yield return new WaitForSeconds(textSpeed);
        if (count < s.Length)
        {
            text.text +=   s[count];
            count++;
            StartCoroutine(startType(s));
        }
        else
        {
            // This also stops any other coroutines that are running on this component.
            StopAllCoroutines();
        }
    }
}
