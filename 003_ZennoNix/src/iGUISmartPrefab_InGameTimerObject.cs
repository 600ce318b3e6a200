//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using UnityEngine;
using System;
using iGUI;
using ZennoNix;


/// <summary>
/// Drives a timer widget made of a progress bar, a time label and an optional caption.
/// SetTimeElapsed and SetTimeLeft both convert their input to elapsed time and go through
/// SetTimeInternal. SetTimeInternal fills the bar by the elapsed fraction and shows either the
/// elapsed or the remaining time. SetText shows or hides the caption and shrinks the panel to fit.
/// </summary>
public class iGUISmartPrefab_InGameTimerObject : SmartObjectBase
{

    #region HIDE_SMART_PREFAB
    [HideInInspector]
    public iGUIPanel inGameTimerContainer;

    [HideInInspector]
    public iGUILabel timeLabel;

    [HideInInspector]
    public iGUIProgressBar timerPB;

    [HideInInspector]
    public iGUILabel labelText;
    #endregion

    protected override void Init()
    {
        base.Init();
        
        SetText(null);
    }
    
    /// <summary>
    /// A null text disables the caption and any other text enables it; the panel is resized only
    /// when the text actually changes.
    /// </summary>
    public void SetText(string text)
    {
        if (labelText.label.text != text)
        {
            labelText.label.text = text;
            
            if (text == null)
            {
                labelText.setEnabled(false);
            }
            else
            {
                labelText.setEnabled(true);
            }
            //Refresh the iguiPanel label size
            inGameTimerContainer.CollapseWidthAndHeight();
        }
    }
    
    public void SetTimeElapsed(System.TimeSpan timeElapsed, System.TimeSpan total)
    {
        SetTimeInternal(timeElapsed, total, true);
    }
    
    /// <summary>
    /// Example: 90 seconds left of 120 becomes 30 seconds elapsed, and the label still shows the 90
    /// remaining.
    /// </summary>
    public void SetTimeLeft(System.TimeSpan timeLeft, System.TimeSpan total)
    {
        SetTimeInternal(total - timeLeft, total, false);
    }

    private void SetTimeInternal(System.TimeSpan timeElapsed, System.TimeSpan total, bool displayElapsedTime)
    {
        // The fraction is clamped to 0..1 before it is scaled by the bar's max; 30 of 120 seconds
        // fills a quarter.
        float progress = (float)(timeElapsed.TotalSeconds / total.TotalSeconds);
        if (progress < 0f)
        {
            progress = 0f;
        }
        else if (progress > 1f)
        {
            progress = 1f;
        } 

        this.timerPB.value = progress * this.timerPB.max;

        var timeToDisplay =displayElapsedTime ? timeElapsed : total - timeElapsed;
        this.timeLabel.label.text = iGUIZennoNixHelper.FormTimeStringWithSeconds((int)timeToDisplay.TotalSeconds);
    }
}
