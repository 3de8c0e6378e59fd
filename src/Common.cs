/*
 * Shared helpers for the WinForms screens: an MD5 digest as lowercase hex, and text lookup in the
 * language table, where a numeric code becomes its English or Chinese entry according to a
 * registry value. MsgShow and IntiLanguage both go through this lookup, so dialog text and control
 * captions follow the same choice. The registry is read again on every lookup, so a changed value
 * takes effect without restarting.
 */
using System.Text;
using System.Windows.Forms;

namespace project_1
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 语言表
        /// </summary>
        public static language lang = new language();

        /// <summary>
        /// 语言类型：1 英文，其他 中文（注册表 language）
        /// </summary>
        public static int langguageType
        {
            get
            {
                // Only the exact string "1" picks English. A missing value or any other value,
                // including "0", gives Chinese. The && keeps GetRegistData from being called when
                // the value does not exist.
                if (RegistryHelper.IsRegeditExit("language") && RegistryHelper.GetRegistData("language") == "1")
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// MD5 加密（小写十六进制）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string MD5(string str)
        {
            // Each of the 16 hash bytes becomes two lowercase hex digits, so 0x0A gives "0a" and
            // the result is always 32 characters long.
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// 语言代码在当前语言下的文字，不是代码则原样返回
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetText(string code)
        {
            int num;
            // Only text that parses as an integer is looked up. Plain text such as "Hello", or a
            // code with no entry in the table, comes back unchanged, so callers may pass either a
            // code or ready text.
            if (int.TryParse(code, out num))
            {
                languageXml item = lang.langList.Find(l => l.CodeNum == num);
                if (item != null)
                    return langguageType == 1 ? item.EN : item.ZN;
            }
            return code;
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="msg">语言代码或信息</param>
        /// <param name="topMost">显示在最前面（登录窗口为 TopMost）</param>
        /// <param name="onlyOk">true 只有确定按钮，false 为是/否</param>
        /// <returns></returns>
        public static DialogResult MsgShow(string msg, bool topMost, bool onlyOk)
        {
            // The temporary owner only matters when topMost is true: passing it keeps the box
            // above a TopMost login window. Otherwise null is passed, and the using block disposes
            // the form once the box closes.
            using (Form owner = new Form() { TopMost = topMost })
            {
                return MessageBox.Show(topMost ? owner : null, GetText(msg), GetText("1000"),
                    onlyOk ? MessageBoxButtons.OK : MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 初始化界面语言：文字在语言表中的控件换成当前语言的文字
        /// </summary>
        /// <param name="ctl"></param>
        public static void IntiLanguage(Control ctl)
        {
            foreach (Control c in ctl.Controls)
            {
                // A caption is translated when it equals either the Chinese or the English text of
                // an entry, so the call works whichever language the captions are in now and can
                // be repeated. The first matching entry wins.
                languageXml item = lang.langList.Find(l => l.ZN == c.Text || l.EN == c.Text);
                if (item != null)
                    c.Text = langguageType == 1 ? item.EN : item.ZN;
                // Recurses into each child, so controls nested in panels or group boxes are
                // reached too.
                IntiLanguage(c);
            }
        }
    }
}
