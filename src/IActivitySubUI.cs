/*
 * Contract for activity sub-panels: create under a parent object, reset, and update.
 */
using UnityEngine;

public interface IActivitySubUI
{
    void CreatUI(GameObject iActivityParents);

    void ReSetUI();

    void UpdateUI();
}
