/*
 * Runs a question-and-answer panel. Awake finds child objects by name, wires the close and send
 * buttons and sets the title. Start fetches the question list, and QAScrollGen rebuilds the scroll
 * content from it with one cloned question row per entry plus an answer row when there is an
 * answer. Sending checks the input length, posts the text, clears the field, then fetches and
 * rebuilds the list again while a loading view is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;
public class AccountInfo_QandA_SubUIView : SubUIBase
{
    /// <summary>
    /// These values index m_QandA, so their order must match the names in sQandA.
    /// </summary>
    enum eQandA
    {
        titleText=0,
        inputField,
        btn_askon,
        btn_askoff,
        Qelement,
        Aelement,
        scroll,
        btnClose,
    }
    
    GameObject[] m_QandA;
    /// <summary>
    /// Holds the clones made by QAScrollGen so the next rebuild can destroy them.
    /// </summary>
    List<GameObject> m_QAObj = new List<GameObject>();
    string[] sQandA = new string[] { "TitleText", "Bg_Inputcontent", "Btn_confirm_on", "Btn_confirm_off", "Account_MyQu", "Account_Content", "content", "Btn_back" };
    // Use this for initialization

    void Awake()
    {
        m_QandA = GetGOs(transform, sQandA);
        m_QandA[(int)eQandA.btnClose].AddComponent<BtnClickEvent>().OnBtnClickCall = OnCloseClick;
        m_QandA[(int)eQandA.btn_askon].AddComponent<BtnClickEvent>().OnBtnClickCall = OnSendQuestionClick;
        m_QandA[(int)eQandA.titleText].GetComponent<UnityEngine.UI.Text>().text = GetGameText(eGameText.UIPhrase.AccountUI.game_Q_A);
    }

    void Start()
    {
        Singleton<AccountNetworkModule>.Ins.GetQuestion((iQandAList) => 
        {
            QAScrollGen(iQandAList);
        });
    }

    void QAScrollGen(List<ServiceQuestionClass> _QAlist)
    {
        // Old rows are removed first so that the refetch after sending does not duplicate them.
        if (m_QAObj.Count != 0)
        {
            foreach (var go in m_QAObj)
            {
                Destroy(go);
            }
        }
        m_QAObj.Clear();
        if (_QAlist.Count > 0)
        {
            foreach (var temp in _QAlist)
            {
                var Previewgo = GameObject.Instantiate(m_QandA[(int)eQandA.Qelement]);
                Utility.AddChild(Previewgo, m_QandA[(int)eQandA.scroll]);
                GetGO(Previewgo.transform, "Text").GetComponent<UnityEngine.UI.Text>().text = temp.question;
                // The asker shown is the local player's name, not a value taken from the entry.
                GetGO(Previewgo.transform, "Text_playerID").GetComponent<UnityEngine.UI.Text>().text = Singleton<PlayerModule>.Ins.Name;
                Previewgo.SetActive(true);
                m_QAObj.Add(Previewgo);


                // Only a non-empty answer gets its own row, and that row hides its player ID text.
                if (temp.answer!=string.Empty)
                {
                    var Rankgo = GameObject.Instantiate(m_QandA[(int)eQandA.Aelement]);
                    Utility.AddChild(Rankgo, m_QandA[(int)eQandA.scroll]);
                    GetGO(Rankgo.transform, "Text").GetComponent<UnityEngine.UI.Text>().text =temp.answer;
                    GetGO(Rankgo.transform, "Text_playerID").SetActive(false);
                    Rankgo.SetActive(true);
                    m_QAObj.Add(Rankgo);

                }
                

            }
        }
    }

    void OnSendQuestionClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // Loading is switched on before validation, so each early return must switch it off again.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        var BoxText =m_QandA[(int)eQandA.inputField].GetComponent<UnityEngine.UI.InputField>().text;
        // The accepted length is 10 to 150 characters inclusive: a 9-character text is too short
        // and a 150-character text passes.
        if(BoxText.Length<10)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_Question_too_short), GetGameText(eGameText.DialogSentence.message_Question_too_short));
            Singleton<LoadingViewModule>.Ins.Loading(false);
            return;
        }
        if (BoxText.Length > 150)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_Question_too_long), GetGameText(eGameText.DialogSentence.message_Question_too_long));
            Singleton<LoadingViewModule>.Ins.Loading(false);
            return;
        }
        Singleton<AccountNetworkModule>.Ins.PutQuestion(BoxText, ()=> 
        {
            m_QandA[(int)eQandA.inputField].GetComponent<UnityEngine.UI.InputField>().text = string.Empty;
             Singleton<AccountNetworkModule>.Ins.GetQuestion((iQandAList)=> 
             {
                 QAScrollGen(iQandAList);
                  // Loading stays on until the refreshed list has been rebuilt.
                  Singleton<LoadingViewModule>.Ins.Loading(false);
             }); 
        }) ;
    }
    void OnCloseClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // Destroys the whole panel along with its cloned rows.
        Destroy(gameObject);
    }
}
