using UnityEngine;
using System.Collections;

public class UseMachineConfiguration : MonoBehaviour {

    public string allowedWords;
    
	/// <summary>
    /// With it user can set the letters count to be selected.
    /// This parameter can also be set at the UseMachine.
    /// </summary>
    public bool setLetterSelectionCount;
    
    /// <summary>
    /// This parameter can also be set at the UseMachine.
    /// </summary>
    public int letterSelectionCount;
    public bool activeAtStart;
	
	
	/// <summary>
    /// Sets the UseMachine once
    /// OBS: This class is called only by the quest script
    /// </summary>
    /// <param name="useMachineScript"></param>
    public void ConfigureUseMachine(UseMachine useMachineScript)
    {

        SetParameters(useMachineScript);
        useMachineScript.StartConfiguration();

    }

    /// <summary>
    /// Reconfigures used machine after 2 seconds, so that the display
    /// has time to adjust too.
    /// OBS: This class is called only by the quest script
    /// OBS: death and deactivation after quest changes use the code
    /// inside UseMachine class, with StartReconfiguration() and
    /// ReconfigureLetters().
    /// OBS: and reconfigurations happens every quest clear with
    /// instanceof<WaitForScreenFade>, but because the quests
    /// script does not call for reconfigurations, like for some
    /// fights where a machine could appear and it has to be reconfigured,
    /// there is no need to call ConfigureUseMachine nor ReconfigureUseMachine
    /// using instanceof<WaitForScreenFade>.
    /// </summary>
    /// <param name="useMachineScript"></param>
    public IEnumerator ReconfigureUseMachine(UseMachine useMachineScript)
    {
        yield return new WaitForSeconds(2f);
        SetParameters(useMachineScript);
        useMachineScript.StartReconfiguration();
    }

    void SetParameters(UseMachine useMachineScript)
    {

        useMachineScript.activeAtStart = activeAtStart;
        useMachineScript.allowedWords = allowedWords;
        if (setLetterSelectionCount)
        {
            useMachineScript.letterSelectionCount = letterSelectionCount;
        }
        
    }

}
