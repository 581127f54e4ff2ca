/*
 * Base class for the pages Form1 steps through: SectionName and DisplayId tag the page, and the
 * virtual hooks do nothing unless a page overrides them. DoAsyncAction here only stores the two
 * callbacks; an override must later call callAsyncSuccess or callAsyncFail, or Form1 leaves its
 * Next and Previous buttons disabled.
 */
using System;

namespace InstallFSP
{
    public class SettingControl : System.Windows.Forms.UserControl
    {
        public string SectionName = "";
        public int DisplayId = 0;
        public delegate void Callback();
        protected Callback asyncSuccessCallBack;
        protected Callback asyncFailCallBack;

        public virtual void SetLableLanguage(bool useEnglish) { }
        public virtual String GetErrorMsg() { return ""; }
        public virtual void ShowControl()
        {
        }

        public virtual void EffectConfigData()
        {

        }

        public virtual void CollectConfigData()
        {

        }

        public virtual void DoAction()
        {
        }

        /// <summary>
        /// Does nothing when no callback has been stored yet.
        /// </summary>
        protected void callAsyncSuccess()
        {
            if (asyncSuccessCallBack != null)
            {
                asyncSuccessCallBack();
            }
        }

        protected void callAsyncFail()
        {
            if (asyncFailCallBack != null)
            {
                asyncFailCallBack();
            }
        }

        public virtual void DoAsyncAction(Callback successFunc, Callback failFunc)
        {
            asyncSuccessCallBack = successFunc;
            asyncFailCallBack = failFunc;
        }
    }
}
