using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void actionComplete();

/// <summary>
/// Base of every screen. Init finds the screen's items and starts the entry; the screen then runs
/// Enter, Settled and, once State is set to Exiting, Exiting and ExitComplete, each step taking
/// _fAnimationTime seconds.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
    public ScreenManager _screenManager;
    public eGUI_ITEMS_MANAGER_STATE meState;
    public actionComplete onExitCompleteCallBack;
    public float _fAnimationTime = 0.3f;

    GUIItem[] mItems = new GUIItem[0];
    List<GUIItemButton> mTabButtons = new List<GUIItemButton>();

    /// <summary>
    /// Setting Exiting starts the exit once; the entry then no longer completes.
    /// </summary>
    public eGUI_ITEMS_MANAGER_STATE State
    {
        get { return meState; }
        set
        {
            if (value == eGUI_ITEMS_MANAGER_STATE.Exiting)
            {
                if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting || meState == eGUI_ITEMS_MANAGER_STATE.ExitComplete)
                    return;
                meState = value;
                StartCoroutine(animationStep(value));
            }
            else
            {
                meState = value;
            }
        }
    }

    /// <summary>
    /// A pop-up with no ScreenManager always takes input; a screen takes it while its manager's
    /// group is active.
    /// </summary>
    public bool takesInput
    {
        get { return _screenManager == null || _screenManager.takesInput; }
    }

    public void Init()
    {
        mItems = GetComponentsInChildren<GUIItem>(true);
        foreach (GUIItem item in mItems)
        {
            item.mManager = this;
        }
        meState = eGUI_ITEMS_MANAGER_STATE.Enter;
        StartCoroutine(animationStep(eGUI_ITEMS_MANAGER_STATE.Enter));
        StartCoroutine(watchBackButton());
    }

    IEnumerator animationStep(eGUI_ITEMS_MANAGER_STATE step)
    {
        yield return new WaitForSeconds(_fAnimationTime);
        if (meState != step)
            yield break;
        if (step == eGUI_ITEMS_MANAGER_STATE.Enter)
        {
            meState = eGUI_ITEMS_MANAGER_STATE.Settled;
            OnEntryAnimationCompleted();
        }
        else
        {
            meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
            OnExitAnimationCompleted();
            if (onExitCompleteCallBack != null)
                onExitCompleteCallBack();
            if (_screenManager != null)
                _screenManager.screenExited(this);
        }
    }

    IEnumerator watchBackButton()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && takesInput && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
                OnBackButton();
            yield return null;
        }
    }

    public virtual void OnSelectedEvent(GUIItem item)
    {
    }

    public virtual void OnEntryAnimationCompleted()
    {
    }

    public virtual void OnExitAnimationCompleted()
    {
    }

    public virtual void OnBackButton()
    {
    }

    /// <summary>
    /// Tab buttons are indexed in the order they are set.
    /// </summary>
    public void setAsTabButton(string itemName)
    {
        foreach (GUIItem item in mItems)
        {
            if (item.name == itemName && item is GUIItemButton)
                mTabButtons.Add((GUIItemButton)item);
        }
    }

    public void setTabButtonActive(int index, bool active)
    {
        GUIItemButton button = mTabButtons[index];
        button.guiTexture.texture = active ? button._texSelectedState : button._texNormalState;
    }
}
