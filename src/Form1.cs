using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using inicls;
using System.Diagnostics;
using System.IO;

namespace dravalio.schoolmaster.hf_suhang_plan
{
    public partial class Form1 : Form
    {

            /// <summary>
            /// A relative Data Source, so the database is looked up in the current working
            /// directory.
            /// </summary>
            private string ConStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=suh_s.mdb";

                public Form1()
    {
        InitializeComponent();
    }
           public Form1(string muu) //과목별 수행평가는 호출이 되면 안됨
            {
            }
     
        private void button1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Each comma-separated entry is used as a table name in the query below.
            string[] s = textBox1.Text.Split(',');
            save_suhang_subjplan_hml(s, "1", "");

        }

        /// <summary>
        /// Builds the plan document for the given subject tables and term, saves it under .\hwp and
        /// opens it. When pandangijun is empty, the stage text comes from suh.ini.
        /// </summary>
        public void save_suhang_subjplan_hml(string[] subjlist, string ahakgi, string pandangijun)
        {
            string first_subj = subjlist[0];
            string doctitle = "수행평가 계획";
            g_siilsu_get.Form1 f = new g_siilsu_get.Form1(1); //과목인자가 1인 객체 생성한다

            List<string> lsgwa = new List<string>(150);//수행평가 항목과목 배열 넣기
            List<string> lsdan = new List<string>(150);
            List<string> lsnae = new List<string>(150);
            List<string> lsyong = new List<string>(150);
            List<string> lssigin = new List<string>(150);
            List<string> lsbangbup = new List<string>(150);

            List<string> lsjuzone = new List<string>(150);
            List<string> lsdanzone = new List<string>(150);
            // Rows read per subject, in input order. Used only for the totals line.
            int[] subjrowcount = new int[subjlist.Length];// 실제 불러온 과갯수별로 배열방 1개씩 할당하는 배열

            OleDbConnection cn = new OleDbConnection(ConStr);
            cn.Open();
            try
            {
                int t = 0;
                for (int r = 0; r < (subjlist.Length); r++)
                {
                    t = 0;
                    // Removing "]" keeps the name inside its brackets, and the term is bound as a
                    // parameter. The ordering keeps equal units next to each other, which the row-span
                    // runs below depend on.
                    string query = "Select sdan, anae, ayung, asigim, asigiw, ayu From [" + subjlist[r].Trim().Replace("]", "") + "] where ahak = ? order by sno, sdan, asigim, asigiw";
                    OleDbCommand cmd = new OleDbCommand(query, cn);
                    cmd.Parameters.AddWithValue("@ahak", ahakgi);
                    OleDbDataReader red = cmd.ExecuteReader();
                    while (red.Read()) //불러오기 시작
                    {
                        lsgwa.Add(subjlist[r]);
                        lsdan.Add(red[0].ToString());
                        lsnae.Add(red[1].ToString());
                        lsyong.Add(red[2].ToString());
                        // Yields text such as "3월 2주".
                        lssigin.Add(red[3].ToString() + "월 "+red[4].ToString()+"주");
                        lsbangbup.Add(red[5].ToString());
                        t++;
                    }
                    red.Close();                   
                    subjrowcount[r] = t;
                }
            }
            finally
            {
                cn.Close();
            }

            ///아래 불러오기....

            int gwacount = 1;
            // "レ" is a sentinel for "no previous row yet". A subject literally named "レ" would be
            // taken as that sentinel.
            string pregwa = "レ";


            // Walks backward and writes each run's length when the run ends, then reverses the
            // list. The first row of a run holds its length and later rows hold "0". For subjects
            // A,A,B this gives ["2","0","1"].
            for (int y = lsgwa.Count - 1; y >= 0; y--) //과목이름        LIST 맨뒤에서부터카운트
            {
                if (pregwa != "レ")
                {
                    if ((lsgwa[y] == pregwa))         //직전의 목록과 같은 과목이 있다면,
                    {

                        lsjuzone.Add("0");
                        gwacount++;
                    }
                    else                        //전혀 없던 과목이면        
                    {
                        lsjuzone.Add(gwacount.ToString());
                        gwacount = 1;                     //다음을 위해서 초기화여...
                        pregwa = lsgwa[y];
                        
                    }
                }
                else                      
                {
                    pregwa = lsgwa[y];

                }
            }
            if (pregwa != "レ") //마지막자료 추가를 위해서 일단도리도리 ok
            {
                lsjuzone.Add(gwacount.ToString());
             }
            lsjuzone.Reverse();// array.reverse         LIST.Reverse();


            int dancount = 1;
            string predan = "レ";
            string predangwa = "";
            // Same run counting for units. A run also breaks when the subject changes, so equal
            // unit names in different subjects never merge.
            for (int y = lsdan.Count - 1; y >= 0; y--)// 단원이름     LIST 맨뒤에서부터카운트
            {
                if (predan != "レ")
                {
                    if ((lsdan[y] == predan) && (lsgwa[y] == predangwa))         //직전의 목록과 같은 과목이 있다면,
                    {

                       lsdanzone.Add("0");
                        dancount++;
                    }
                    else                        //전혀 없던 과목이면        
                    {
                        lsdanzone.Add(dancount.ToString());
                        dancount = 1;                     //다음을 위해서 초기화여...
                        predan = lsdan[y];
                        predangwa = lsgwa[y];
                    }
                }
                else
                {
                    predan = lsdan[y];
                    predangwa = lsgwa[y];
                }
            }
            if (predan != "レ") //마지막자료 추가를 위해서 일단도리도리 ok
            {
                lsdanzone.Add(dancount.ToString());
            }

            lsdanzone.Reverse();


            // pagecount is the number of 30-row pages: 0–29 rows give 1 and 30–59 give 2. At 1470 rows or
            // more it stays 1.
            int pagecount = 1;
            for (int i = 1; i < 50; i++)
            {
                if (((i * 30) > (lsdan.Count)))
                {
                    pagecount = i;
                    break;
                }
            }

            //불러오기 섹 끝              

            //문서를 새로 만들기 시작 (기존 저장하던거 모두 무시)
            //hml과 지도HML 문서포맷이 동일하다는 전재하의 문서생성코드작성


            int heightsum = 68742;  //행의 높이의 합이 이것으로 문서 쪽 수가 결정됨...
            // Row height is the page height sum divided by rows per page. For 45 rows, pagecount=2,
            // pagerows=23 and the height is 68742/24=2864. For 10 rows it is 5728, which is capped to
            // 4000.
            int pagerows = (lsdan.Count + 1) / pagecount;
            int pageextra = 0;

            if (pagecount != 1)
            {
                if (((lsdan.Count + 1) % pagecount) > 0)
                {
                    pageextra = 1;
                }
            }

            int rowheight = heightsum / (pagerows + 1 + pageextra);
            if (rowheight > 4000)
            {
                rowheight = 4000;
            }
            string rowheighttext = rowheight.ToString();   //행의 높이는 4000을 상한으로한다
            //모든 표작성은 구분자를 이용해서 치환으로 작성

            //여기부터 파일 조각으로 작성
            //고정적인 부분은 파일에서 읽어옴

            //파일에서 읽어오는 조각

            string pfdb = @".\prt_db\suh_subj\sisucheck_pfdb_"; //plan file db

            string tablehead = f.get_fromfile((pfdb + "2tablehead"));

            string row1 = f.get_fromfile((pfdb + "3row1"));

            string row2 = f.get_fromfile((pfdb + "3row2"));

            string celljuz = f.get_fromfile((pfdb + "cellsubj2"));

            string celldan = f.get_fromfile((pfdb + "celldan2"));
            
        
            StringBuilder builder = new StringBuilder(400000);

            #region 시작
            //<문서 시작 -글자 치환 준비 -부분> 

            string year = IniControl.getIni(@".\usd.ini", "login", "ayear");
            string userin = IniControl.getIni(@".\usd.ini", "login", "user");
            string[] userinarray = userin.Split('_');

            //<분문서 시작 - 부 문서앞 -부분 - string으로 전송>
            builder.Append(f.get_fromfile((pfdb + "1pre")));
            builder.Append(tablehead);
            builder.Replace(@"レ교과지도계획", doctitle); //준비된 필드가 별로 없어서 이 명령어만 사용
            // Otherwise the user value must hold at least one '_', or userinarray[1] throws.
            if (year == "0") //학년도
            {
                builder.Replace(@"レ학년", f.get_text("<" + ahakgi + "학기> "));
            }
            else
            {
                builder.Replace(@"レ학년", f.get_text("<" + ahakgi + "학기> " + userinarray[0] + " " + userinarray[1]));
            } 

            string pdantext = "평가단계: ";
            if (pandangijun == "")
            {
                // Only the first character of pdan is read, so at most 9 stages. pgijun needs at
                // least that many 'レ'-separated entries.
                char pdanchar = IniControl.getIni(@".\suh.ini", "suhang", "pdan")[0];
                int pdancount = int.Parse(pdanchar.ToString());

                string[] pgijunarray = IniControl.getIni(@".\suh.ini", "suhang", "pgijun").Split('レ');

                for (int p = 0; p < pdancount; p++)
                {
                    pdantext = pdantext + pgijunarray[p] + "-";
                }
            }
            else
            {
                pdantext = pdantext + pandangijun;
            }
                builder.Replace(@"レ학교", f.get_text(pdantext.TrimEnd('-')));//주의 스트링을 넣어주는 것임..!!!

            // 폰트치환
            string[] gyangsicarray = IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont").Split('ロ');
            builder.Replace(@"レ폰트1", gyangsicarray[4]);
            builder.Replace(@"レ폰트2", gyangsicarray[0]);
            builder.Replace(@"レ폰트3", gyangsicarray[4]);
            builder.Replace(@"レ폰트4", gyangsicarray[3]);
            builder.Replace(@"レ폰트5", gyangsicarray[2]);
            builder.Replace(@"レ폰트6", gyangsicarray[1]);
            //색치환
            builder.Replace(@"レ배경색1", gyangsicarray[5]);

            builder.Replace(@"レ배경색4", "16777215");

            //높이치환
            builder.Replace(@"レ높", rowheighttext);
            #endregion

            #region 셀존치환
            //셀존 설정 루틴 추가
            int cl = 0; //갯수 초기화 
            // Subject run lengths in document order, one per subject block.
            List<int> cllist = new List<int>();
            for (int u = 0; u < (lsjuzone.Count); u++)
            {
                if (lsjuzone[u] != "0")
                {
                    cllist.Add(int.Parse(lsjuzone[u]));
                    cl++;
                }
            }
            builder.Replace(@"レ셀존카운트", cl.ToString()); //이 명령어가 실행되지 않고 진행시 다음에 쓰이는 굵은선 명령어는 실행되지 않는다
            //이하로 셀존설정
            string celljuzs = @"<CELLZONE BorderFill=""12"" EndColAddr=""6"" EndRowAddr=""";

            string celljuzs1 = @""" StartColAddr=""0"" StartRowAddr=""";
            string celljuzs2 = @""" />";
            // Each subject block gets one zone over columns 0–6. Data rows start at address 3, so
            // lengths 2 and 1 give rows 3–4 and 5–5.
            int zonestart = 3;
            int zoneend = 2;
            string cellzonestr = "";
            for (int l = 0; l < (cllist.Count); l++) // 0부터 끝
            {
                zoneend += cllist[l];
                cellzonestr = cellzonestr + celljuzs + zoneend + celljuzs1 + zonestart + celljuzs2;
                zonestart += cllist[l];

            }
            
            builder.Replace(@"レ셀존굵은선", cellzonestr);
            #endregion
            #region 표작성
            //본문 부분은 무한 작성으로 함...          //---------------------------무한쓰기루틴--------------
            StringBuilder rowbuilder = new StringBuilder(10000); //각 셀 문자열을 취할 스트링

            // Incremented before use, so the first data row gets address 3, matching the zones
            // above.
            int rowaddr = 2;

            for (int y = 0; y < (lsdan.Count); y++) //불러온 항목 수만큼 쓰기 반복
            {
                rowaddr++;
                if (y != 0)
                {
                    rowbuilder.Append(row2); //첫번째 루프가 아니면 
                }
                else
                {
                    rowbuilder.Append(row1); //첫째줄이면
                }
                //주셀치환 시작
                if (lsjuzone[y] == "0")
                {
                    // For rows covered by a span above, the whole subject cell is removed. This
                    // works only when the template holds the cellsubj2 text exactly.
                    rowbuilder.Replace(celljuz, ""); //줄 스팬 명령어가 0일경우 그 명령어를 지운다
                }
                else
                {
                    rowbuilder.Replace(@"レ로스팬주", lsjuzone[y]); //로우스팬이 지정 문자열 있던 곳에 로스팬에 오는 문자열을 넣는다

                }
                //단셀 치환 시작
                if (lsdanzone[y] == "0")
                {
                    rowbuilder.Replace(celldan, ""); //줄 스팬 명령어가 0일경우 그 명령어를 지운다
                }
                else
                {
                    rowbuilder.Replace(@"レ로스팬단", lsdanzone[y]); //로우스팬이 지정 문자열 있던 곳에 로스팬에 오는 문자열을 넣는다
                }

                // Any span markers still left after the replacements above become 1.
                rowbuilder.Replace(@"レ로스팬단", "1");
                rowbuilder.Replace(@"レ로스팬주", "1"); //줄 스팬은 결정하지 않았음즉 셀 정리중에 있는 나머지
               
                rowbuilder.Replace(@"レ과", lsgwa[y]);
                rowbuilder.Replace(@"レ단", f.get_text(lsdan[y]));
                rowbuilder.Replace(@"レ내", f.get_text(lsnae[y]));
                rowbuilder.Replace(@"レ영", f.get_text(lsyong[y]));
                rowbuilder.Replace(@"レ시", f.get_text(lssigin[y]));
                rowbuilder.Replace(@"レ방", f.get_text(lsbangbup[y]));
                rowbuilder.Replace(@"レ높", rowheighttext);
                rowbuilder.Replace(@"レ로에", rowaddr.ToString());
                builder.Append(rowbuilder);
                // Replace acts on the whole buffer, so it must be emptied before the next row.
                rowbuilder.Remove(0, rowbuilder.Length); //테이블에 할당된 데이터 한번 쓰고 지우기...
            }

            //맨끝행 문자열 전환
            string row3 = f.get_fromfile((pfdb + "3row3"));
            // The totals row takes the address after the last data row.
            rowaddr++;


            rowbuilder.Append(row3);
            //레합을 치환하는 명령으로 바뀜
            string hap = "▶ " + ahakgi + "학기 계: ";
            for (int r = 0; r < (subjlist.Length); r++)
            {
                // Builds text such as "▶ 1학기 계: 국어(3), 과학(2),". Trim and TrimEnd(',') then drop
                // the trailing comma.
                hap = hap + subjlist[r] + "(" + subjrowcount[r].ToString() + "), ";
            }
            rowbuilder.Replace(@"レ합", (hap.Trim()).TrimEnd(','));

            rowbuilder.Replace(@"レ높", rowheighttext);
            rowbuilder.Replace(@"レ로에", rowaddr.ToString());
            builder.Append(rowbuilder);
            rowbuilder.Remove(0, rowbuilder.Length);


            #endregion
            #region 끝무문
            // Addresses start at 0, so the row count is the last address plus one.
            int rowcount = rowaddr + 1;
            //문서에 순서대로 붙이기 모두 끝남
            builder.Replace(@"レ로카운트", rowcount.ToString()); // 로우 갯수 문자열 삽입
            builder.Replace(@"レ엔드로", rowaddr.ToString()); // 엔드 로우번호 문자열 삽입


            builder.Append(f.get_fromfile((pfdb + "5tail")));
            #endregion
            #region  파일저장
            //파일저장 9. 준비된 문서 전명령어를 builder에 저장했으니 이제 파일로 저장
            StreamWriter sw = new StreamWriter(@".\hwp\수행평가계획_" + ahakgi + "학기.hwp");
            sw.Write(builder);
            sw.Close();

            ////파일 실행
            Process.Start(@".\hwp\수행평가계획_" + ahakgi + "학기.hwp");
            #endregion


        }

    }
}
