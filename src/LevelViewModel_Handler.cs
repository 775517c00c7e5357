/*
 * Holds one level's objective strings and cut-scene flag for Gameplay_Script_Handler, whose
 * coroutine cutSceneInitilized waits two seconds, then shows the primary objectives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelViewModel_Handler : MonoBehaviour
{
    [Header("### Primary and Secondary Objective Text ###")]
    public string objectiveText;
    public string[] secObjective;

    [Header("### Does it contain a Cut Scene? ###")]
    [Header("-- Leave it unchecked if does not contain any cut scene --")]
    public bool containsCutScene;

    public IEnumerator cutSceneInitilized() 
    {      

        yield return new WaitForSeconds(2);

        Gameplay_Script_Handler.gsh.showPrimaryObjectives();
    }

}
