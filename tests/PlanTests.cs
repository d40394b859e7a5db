/*
 * Runs xUnit tests of the plan form in a throwaway folder. The constructor copies fragment and ini
 * files from the build output, writes a login ini, builds a small SQLite database named suh_s.mdb,
 * and only then makes that folder the current directory. Each test drives Form1 by a button click
 * or the public save call. It then reads the saved document from the hwp folder, parses it as XML
 * and checks its text. Dispose restores the directory and deletes the folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Mono.Data.Sqlite;
using Xunit;
using inicls;
using dravalio.schoolmaster.hf_suhang_plan;

// 테스트마다 작업 폴더를 바꾸므로 병렬로 돌리지 않는다
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hf_suhang_plan.Tests
{
    public class PlanTests : IDisposable
    {
        /// <summary>
        /// This is captured before the constructor changes the directory, so Dispose can go back.
        /// </summary>
        private string home = Environment.CurrentDirectory;
        /// <summary>
        /// A random name gives each test instance a fresh, empty folder.
        /// </summary>
        private string run = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // 실행 폴더: 빌드 출력의 조각과 ini, 테스트의 작은 DB, 빈 hwp 폴더
        public PlanTests()
        {
            string outdir = AppDomain.CurrentDomain.BaseDirectory;
            string subj = Path.Combine("prt_db", "suh_subj");
            Directory.CreateDirectory(Path.Combine(run, subj));
            Directory.CreateDirectory(Path.Combine(run, "hwp"));
            foreach (string f in Directory.GetFiles(Path.Combine(outdir, subj)))
            {
                File.Copy(f, Path.Combine(run, subj, Path.GetFileName(f)));
            }
            File.Copy(Path.Combine(outdir, "suh.ini"), Path.Combine(run, "suh.ini"));
            File.Copy(Path.Combine(outdir, "printhml.ini"), Path.Combine(run, "printhml.ini"));
            // The user "1학년_2반" is expected back as "1학년 2반" in the saved document's user line.
            WriteUsd("2026", "1학년_2반");
            // Opening creates the file. The OleDb connection Form1 uses sets FailIfMissing, so the
            // file must exist beforehand.
            using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(run, "suh_s.mdb")))
            {
                cn.Open();
                // ahak marks the term: 국어2학기 and 과학<2학기> are the term-2 rows. The 국어 rows with
                // units 가,가 make the row-span run, and the '<' in a value tests escaping.
                new SqliteCommand(
                    "create table 국어 (sno, sdan, anae, ayung, asigim, asigiw, ayu, ahak);" +
                    "create table 과학 (sno, sdan, anae, ayung, asigim, asigiw, ayu, ahak);" +
                    "insert into 국어 values (1, '가', '국어내1', '영', 3, 1, '방', '1'), (2, '가', '국어내2', '영', 4, 2, '방', '1'), (3, '나', '국어2학기', '영', 9, 1, '방', '2');" +
                    "insert into 과학 values (1, '가', '과학내1', '영', 3, 1, '방', '1'), (2, '다', '과학<2학기>', '영', 9, 2, '방', '2');", cn).ExecuteNonQuery();
            }
            // This runs last because Form1 and Doc use relative paths, while the setup above uses
            // absolute ones.
            Environment.CurrentDirectory = run;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = home;
            Directory.Delete(run, true);
        }

        private void WriteUsd(string ayear, string user)
        {
            File.WriteAllText(Path.Combine(run, "usd.ini"), "[login]\nayear=" + ayear + "\nuser=" + user + "\n");
        }

        private static string Doc(string term)
        {
            // The term gives the name, for example "1" gives 수행평가계획_1학기.hwp. LoadXml throws unless
            // the document is well-formed XML.
            string s = File.ReadAllText(Path.Combine("hwp", "수행평가계획_" + term + "학기.hwp"));
            new XmlDocument().LoadXml(s);
            return s;
        }

        [Fact]
        public void Button1_saves_plan_of_typed_subjects_even_with_stray_space()
        {
            Form1 f = new Form1();
            // The space after the comma is the stray space from the test name.
            f.Controls["textBox1"].Text = "국어, 과학";
            // Button.PerformClick does nothing unless the button can be selected, so the form is
            // shown first.
            f.Show();
            ((Button)f.Controls["button1"]).PerformClick();
            f.Close();
            string s = Doc("1");
            Assert.Contains("국어내2", s);
            Assert.Contains("과학내1", s);
            Assert.DoesNotContain("국어2학기", s);
            Assert.Contains("평가단계: 상-중-하<", s);
            // The regex allows one or more spaces before 과학.
            Assert.Matches(@"▶ 1학기 계: 국어\(2\), +과학\(1\)<", s);
            Assert.DoesNotContain("レ", s);
        }

        [Fact]
        public void Public_call_takes_term_and_callers_stage_text()
        {
            new Form1().save_suhang_subjplan_hml(new[] { "국어", "과학" }, "2", "A-B");
            string s = Doc("2");
            Assert.Contains("국어2학기", s);
            // The angle brackets from the database arrive escaped in the document.
            Assert.Contains("과학&lt;2학기&gt;", s);
            Assert.DoesNotContain("국어내1", s);
            Assert.Contains("평가단계: A-B<", s);
            Assert.Contains("▶ 2학기 계: 국어(1), 과학(1)<", s);
        }

        [Fact]
        public void Runs_of_subject_and_unit_become_row_spans_and_cell_zones()
        {
            new Form1().save_suhang_subjplan_hml(new[] { "국어", "과학" }, "1", "A");
            XmlDocument d = new XmlDocument();
            d.LoadXml(Doc("1"));
            Func<int, int, string> span = (col, row) =>
            {
                // The cell is found by column and row address. "none" means no cell there, because
                // a span from above covers it.
                XmlElement c = (XmlElement)d.SelectSingleNode("//CELL[@ColAddr='" + col + "' and @RowAddr='" + row + "']");
                return c == null ? "none" : c.GetAttribute("RowSpan");
            };
            // 국어 가,가 / 과학 가: 단원이 같아도 과목이 바뀌면 끊긴다
            Assert.Equal(new[] { "2", "none", "1" }, new[] { span(0, 3), span(0, 4), span(0, 5) });
            // The unit column breaks the same way: 국어 가,가 spans two rows, then 과학 가 starts anew.
            Assert.Equal(new[] { "2", "none", "1" }, new[] { span(1, 3), span(1, 4), span(1, 5) });
            XmlNodeList z = d.SelectNodes("//CELLZONE");
            Assert.Equal("2", ((XmlElement)d.SelectSingleNode("//CELLZONELIST")).GetAttribute("Count"));
            // There is one cell zone per subject run: rows 3–4 for 국어 and 5–5 for 과학.
            Assert.Equal("3-4 5-5", z[0].Attributes["StartRowAddr"].Value + "-" + z[0].Attributes["EndRowAddr"].Value + " " + z[1].Attributes["StartRowAddr"].Value + "-" + z[1].Attributes["EndRowAddr"].Value);
            Assert.Equal("7", ((XmlElement)d.SelectSingleNode("//TABLE")).GetAttribute("RowCount"));
            // After the three data rows, row 6's first cell spans a single row.
            Assert.Equal("1", span(0, 6));
        }

        [Fact]
        public void User_line_shows_term_and_user_unless_year_is_0()
        {
            new Form1().save_suhang_subjplan_hml(new[] { "국어" }, "1", "A");
            Assert.Contains(">&lt;1학기&gt; 1학년 2반<", Doc("1"));
            // A year of "0" with an empty user should leave only the term on the user line.
            WriteUsd("0", "");
            new Form1().save_suhang_subjplan_hml(new[] { "국어" }, "1", "A");
            Assert.Contains(">&lt;1학기&gt; <", Doc("1"));
        }

        [Fact]
        public void GetIni_reads_own_section_only_and_get_text_escapes()
        {
            // The file lands in the run folder, so Dispose removes it. j exists only in section b.
            File.WriteAllText("t.ini", "[a]\nk=1\n[b]\nk = 2 \nj=3\n");
            Assert.Equal("2", IniControl.getIni("t.ini", "b", "k"));
            Assert.Equal("", IniControl.getIni("t.ini", "a", "j"));
            Assert.Equal("", IniControl.getIni("t.ini", "c", "k"));
            Assert.Equal("", IniControl.getIni("none.ini", "a", "k"));
            // '&' is replaced first so the '&' added by "&lt;" is not escaped again.
            Assert.Equal("&lt;1&amp;2&gt;", new g_siilsu_get.Form1(1).get_text("<1&2>"));
        }
    }
}
