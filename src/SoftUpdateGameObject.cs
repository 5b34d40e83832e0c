/*
 * Shows an on-screen update panel with immediate-mode GUI: a button that starts updating the
 * configured node, a debug text column, and three progress lines read every frame from the updater
 * singleton's ProgressInfo. A caller first passes in the byte count and the result callback
 * through UpdateEnd. Pressing the button starts the coroutine and disables the button. The
 * coroutine polls the updater until it stops working, appends the outcome to the debug text and
 * passes the success flag to that callback.
 */
using System.Collections;
using UnityEngine;
using System;

public class SoftUpdateGameObject : MonoBehaviour
{
    private float btnWidth;
    private float btnHeight;
    private float heightPlus;
    private Rect rectDebugText;
    private Action<bool> m_resultOutCallBack;

    public string m_First_SoftUpdate_NODE_ID = "78";//第一包更新資源
    private NodeType m_NodeType = NodeType.Regist;

    private string debugMsg = "";
    private bool isBtnEnable = true;
    private uint m_needUpdateBytes = 0;

    /// <summary>
    /// Must run before the update coroutine ends, because the coroutine calls the stored callback
    /// when it finishes; the byte count only feeds the button caption.
    /// </summary>
    public void UpdateEnd(uint iBytes, Action<bool> iResult)
    {
        m_needUpdateBytes = iBytes;
        m_resultOutCallBack = iResult;
    }

    /// <summary>
    /// Layout comes from the screen size once: on 1920x1080 the button is 960x108, rows step 113
    /// pixels, and the debug text spans from x 975 to the right edge.
    /// </summary>
    private void Awake()
    {
        GUI.enabled = true;
        btnWidth = Screen.width * 0.5f;
        btnHeight = Screen.height * 0.1f;
        heightPlus = btnHeight + 5;
        rectDebugText = new Rect(btnWidth + 15, 0, Screen.width - (btnWidth + 15), Screen.height);
    }

    private void OnGUI()
    {
        GUI.Label(rectDebugText, debugMsg);

        float yPos = 5;
        float xPos = 5;

        // After the first press this is false, which greys out the button so the coroutine cannot
        // start twice; it also applies to the labels drawn after it in the same pass.
        GUI.enabled = isBtnEnable;
        if (GUI.Button(new Rect(xPos, yPos, btnWidth, btnHeight), "點擊執行更新:" + Utility.BytesNumberToShowStr(m_needUpdateBytes, false)))
        {
            StartCoroutine(UpdateNodeWithProgress());
            isBtnEnable = false;
        }

        ProgressData progressInfo = TordaRixUpdates.Instance.ProgressInfo;
        if (progressInfo != null && progressInfo.TotalCount > 0)
        {
            // Each label moves yPos down one row before drawing, so the three lines stack under
            // the button; '{0:#,0.00##}' shows two to four decimals, e.g. 1234.56789 becomes
            // 1,234.5679.
            GUI.Label(new Rect(xPos, yPos += heightPlus, btnWidth, btnHeight),
                progressInfo.FileName + ": " +
                String.Format("{0:#,0.00##}", progressInfo.FileProgress) +
                "(" + String.Format("{0:#,#,# bytes}", progressInfo.FileCurrentSize) +
                "/" + String.Format("{0:#,#,# bytes}", progressInfo.FileSize) + ")");

            // Speed is divided by 1000 and truncated to int, so 2500 shows as 2 kb/s.
            GUI.Label(new Rect(xPos, yPos += heightPlus, btnWidth, btnHeight),
                "This Time Whole (" + progressInfo.CurrentCount +
                "/" + progressInfo.TotalCount + "): " +
                String.Format("{0:#,0.00##}", progressInfo.Progress) +
                "(" + String.Format("{0:#,#,# bytes}", progressInfo.CurrentSize) +
                "/" + String.Format("{0:#,#,# bytes}", progressInfo.TotalSize) + ") " +
                (int)(progressInfo.Speed / 1000) + " kb/s");

            GUI.Label(new Rect(xPos, yPos += heightPlus, btnWidth, btnHeight),
                "Node Whole (" + progressInfo.NodeCurrentCount +
                "/" + progressInfo.NodeTotalCount + "): " +
                String.Format("{0:#,0.00##}", progressInfo.NodeProgress) +
                "(" + String.Format("{0:#,#,# bytes}", progressInfo.NodeCurrentSize) +
                "/" + String.Format("{0:#,#,# bytes}", progressInfo.NodeTotalSize) + ") "
            );
        }
    }

    private void UpdateNode()
    {
        Action<bool> result = (iIsSuccess) => {
            if (iIsSuccess)
            {
                debugMsg += "SoftUpdates is success.";
            }
            else
            {
                debugMsg += "SoftUpdates is fail.";
            }
        };

        TordaRixUpdates.Instance.UpdateNode(m_First_SoftUpdate_NODE_ID, m_NodeType, result, 3, 30f);
    }

    private IEnumerator UpdateNodeWithProgress()
    {
        // Starts the update without a callback; the loop below detects the end by polling
        // IsWorking once per frame.
        TordaRixUpdates.Instance.UpdateNode(m_First_SoftUpdate_NODE_ID, m_NodeType, 3, 30f);
        ProgressData _progressInfo = TordaRixUpdates.Instance.ProgressInfo;

        while (TordaRixUpdates.Instance.IsWorking)
        {
            if (_progressInfo.TotalCount > 0)
            {
                yield return null;
            }

            yield return null;
        }

        // IsSuccess is read only after the loop, once the updater has stopped working.
        if (TordaRixUpdates.Instance.IsSuccess)
        {
            debugMsg += "SoftUpdates is success.";
        }
        else
        {
            debugMsg += "SoftUpdates is fail.";
        }

        m_resultOutCallBack(TordaRixUpdates.Instance.IsSuccess);
    }
}
