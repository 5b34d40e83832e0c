/*
 * Element filter button for the role library: it maps a text phrase to an element, labels itself
 * and toggles its checkmark. Clicks go through one static callback shared by all buttons, which
 * RoleLibrary_Main sets to its selection handler before any button is created.
 */
using UnityEngine;

public partial class RoleLibrary_Main : MainUIBase
{
    /// <summary>
    /// SetElement must run after Awake, since it uses the layout that Awake builds.
    /// </summary>
    private class ElementTypeBtn : SubUIBase
    {
        OnOffBtnLayout                                              m_OnOffBtnLayout;
        eAttributes m_eAttributes;
        eGameText.UIPhrase.ElementEffectUI                          m_eElementEffectUI;

        /// <summary>
        /// Static, so every button reports to the same handler and passes itself as the argument.
        /// </summary>
        private static System.Action<ElementTypeBtn>                m_stc_ClickEvent;

        /// <summary>
        /// Wraps the "Checkmark" and "Text" children; the constructor turns the checkmark off, so
        /// every button starts unselected.
        /// </summary>
        class OnOffBtnLayout
        {
            GameObject      m_onState;
            GameObject      m_txtGobj;
            public OnOffBtnLayout( GameObject iOnState, GameObject iTxtGobj)
            {
                m_onState       = iOnState;
                m_txtGobj       = iTxtGobj;

                OffState();
            }
            public void OnState()
            {
                m_onState.SetActive(true);
            }
            public void OffState()
            {
                m_onState.SetActive(false);
            }
            public void SetLableTxt(string iTxt)
            {
                ExtendFunction.SetText(m_txtGobj, iTxt);
            }
        }
        private void Awake()
        {
            m_OnOffBtnLayout    = new OnOffBtnLayout(GetGO("Checkmark"), GetGO("Text"));
            gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_SelectedType;
        }

        private void OnClick_SelectedType()
        {
            PlaySE("03_SwitchPage");
            m_stc_ClickEvent.Invoke(this);
        }
        /// <summary>
        /// Unknown phrases fall to None like none; holy maps to eAttributes.Light, so a holy button
        /// shows roles whose element is Light.
        /// </summary>
        eAttributes To_eAttributes()
        {
            switch (m_eElementEffectUI)
            {
                case eGameText.UIPhrase.ElementEffectUI.none:
                default:
                    return eAttributes.None;
                case eGameText.UIPhrase.ElementEffectUI.fire:
                    return eAttributes.Fire;
                case eGameText.UIPhrase.ElementEffectUI.earth:
                    return eAttributes.Earth;
                case eGameText.UIPhrase.ElementEffectUI.wind:
                    return eAttributes.Wind;
                case eGameText.UIPhrase.ElementEffectUI.water:
                    return eAttributes.Water;
                case eGameText.UIPhrase.ElementEffectUI.holy:
                    return eAttributes.Light;
                case eGameText.UIPhrase.ElementEffectUI.dark:
                    return eAttributes.Dark;
            }
        }
        public void SetElement(eGameText.UIPhrase.ElementEffectUI ieElementEffectUI, string iInputID)
        {
            m_eElementEffectUI  = ieElementEffectUI;
            m_eAttributes       = To_eAttributes();
            m_OnOffBtnLayout.SetLableTxt(GetGameText(m_eElementEffectUI));
            // Only a value other than "-1" sets the BtnClickEvent input ID.
            if (iInputID.Equals("-1") == false)
            {
                SetInputID(iInputID);
            }
        }
        private void SetInputID(string iInputID)
        {
            gameObject.GetComponent<BtnClickEvent>().InputID = iInputID;
        }
        public eAttributes eElememtType
        {
            get
            {
                return m_eAttributes;
            }
        }
        public void OnState()
        {
            m_OnOffBtnLayout.OnState();
        }
        public void OffState()
        {
            m_OnOffBtnLayout.OffState();
        }
        public static void SetClickEvent(System.Action<ElementTypeBtn> iClickEvent)
        {
            m_stc_ClickEvent = iClickEvent;
        }
    }
}
