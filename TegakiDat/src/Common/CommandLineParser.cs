/*
 * Reads the process's own command-line arguments once, at construction, and answers whether a flag
 * is present and what value follows it. GetValue relies on Exist and then looks at the argument
 * after the first match.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    class CommandLineParser
    {
        IList<string> _commandLine;
        public int Length
        {
            get
            {
                // GetCommandLineArgs puts the program path first, so this count includes it.
                return _commandLine.Count<string>();
            }
        }

        public CommandLineParser()
        {
            this._commandLine = System.Environment.GetCommandLineArgs();
        }

        /// <summary>
        /// コマンドラインが存在するか否か
        /// </summary>
        /// <param name="command">調べるコマンドライン文字列</param>
        /// <returns>存在する？</returns>
        public bool Exist(string command)
        {
            // The match is exact and case-sensitive, with no handling of / versus - forms.
            if (this._commandLine.Contains(command))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// コマンドライン引数に指定された値を取得する
        /// </summary>
        /// <param name="command">調べるコマンドライン文字列</param>
        /// <returns>指定されたコマンドラインの次の引数（スラッシュやハイフンで始まっていない場合はそれを返す。）</returns>
        public string GetValue(string command)
        {
            if (!this.Exist(command))
            {
                return null;
            }

            // Only the first occurrence is used. For example, with arguments [exe, /o, out.txt],
            // GetValue("/o") returns out.txt, while with [exe, /o, /v] it returns "" because /v
            // starts with a slash. A value beginning with - such as -5 is likewise returned as "".
            int pos = this._commandLine.IndexOf(command) + 1;
            if (pos >= this._commandLine.Count || this._commandLine[pos] == null || this._commandLine[pos] == "" || this._commandLine[pos][0] == '/' || this._commandLine[pos][0] == '-')
            {
                return "";
            }
            else
            {
                return this._commandLine[pos];
            }
        }

    }
}
