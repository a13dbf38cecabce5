using UnityEngine;
using System.Collections;

/// <summary>
/// Wc to just words switcher.
/// 
/// Switches an allowed word to a just word if the hero
/// is inside a "useMachine's" until he finishes the word
/// he is already using completely. 
/// </summary>
public class WcToJustWordsSwitcher : MonoBehaviour {

    public Assets assetsScript;
    public string word;
    public string toWord;

	public bool keepSwitchAfterDeath;
	
	// Use this for initialization
	void Start() {
        if (assetsScript == null)
        {
            assetsScript = transform.parent.GetComponent<Assets>();
        }
    }

    /// <summary>
    /// Keeps activated until animation ends
    /// </summary>
    void KeepActivatedAndSwitchtoJustWords()
    {

        if (assetsScript.myAnimator){
            //animator speed == 1 if the slooping animation has not started yet
            if (assetsScript.myAnimator.speed == 1f){
                assetsScript.keepActivated = true;
                assetsScript.wordCraftWords = new System.Collections.Generic.List<string>();
                WordCraft.SwitchAllowedToJustWord(word, toWord, keepSwitchAfterDeath);
            }
        } else {
			//if the object does not have animator
			assetsScript.keepActivated = true;
			assetsScript.wordCraftWords = new System.Collections.Generic.List<string>();
            WordCraft.SwitchAllowedToJustWord(word, toWord, keepSwitchAfterDeath);
		}

    }
    
    void SwitchJustWordsToAllowedAndKeepSwitch_justWord_allowed(string justWord_allowed){
        
        string[] words = justWord_allowed.Split('_');
        word = words[1];
        WordCraft.SwitchJustWordToAllowed(words[0], words[1], true);

    }
    
    public IEnumerator KeepActivatedAndSwitchtoJustWordsAfterTime(float _time)
    {
        
        yield return new WaitForSeconds(_time);
        KeepActivatedAndSwitchtoJustWords();
        
    }
    
    void RemoveFromJustWords(string word)
    {
        WordCraft.RemoveFromJustWords(word);
    }

}
