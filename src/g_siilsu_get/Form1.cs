using System.IO;
using System.Text;

namespace g_siilsu_get
{
    /// <summary>
    /// 문서 조각 읽기와 HWPML 문자 변환. 창은 열지 않는다.
    /// </summary>
    public class Form1
    {
        public Form1(int gwa)
        {
        }

        /// <summary>
        /// 조각 파일(UTF-8)의 내용을 그대로 돌려준다.
        /// </summary>
        public string get_fromfile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// HWPML(XML) 문자 데이터로 넣을 수 있게 &amp;, &lt;, &gt;를 바꾼다.
        /// </summary>
        public string get_text(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
