/*
 * Reads and writes comma-separated text. Writers use the system default encoding and either append
 * or overwrite. Readers split on newlines and commas, taking text from a Resources asset or a file
 * on disk.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

public class ToolCSV : MonoBehaviour
{
		private ToolCSV ()
		{			
		}

		public static void WriteCSV (string filePathName, List<string[]> ls)
		{
				WriteCSV (filePathName, false, ls);
		}

		public static void WriteCSV (string filePathName, bool append, List<string[]> ls)
		{
				//true表示追加模式，false表示覆盖模式
				StreamWriter sw = new StreamWriter (filePathName, append, Encoding.Default);
				foreach (string[] str in ls) {
						// Each array becomes one line, with its fields joined by commas exactly as
						// they are.
						sw.WriteLine (string.Join (",", str));
				}
		
				//关闭此文件
				sw.Flush ();
				sw.Close ();
		}
		
		public static void WriteCSV (string filePathName, string str)  
		{
				StreamWriter sw = new StreamWriter (filePathName, true, Encoding.Default);
		
				sw.Write (str);
				sw.Flush ();
				sw.Close ();
		}  
		
		/// <summary>  
		/// 读取被U3D打包的文本文件（资源工程下）
		/// </summary>  
		/// <param name="filePathName">包含文件夹的文件名</param>  
		/// <returns>全文</returns>  
		public static string ReadTXTAll (string filePathName)
		{
				TextAsset binAsset = Resources.Load (filePathName, typeof(TextAsset)) as TextAsset;  
				return binAsset.text; 
		}

		public static List<string[]> ReadTXT (string fileText)
		{
				List<string[]> results = new List<string[]> ();
				string[] str = fileText.Split ('\n');
				foreach (string s in str) {
						// Lines of length 0 or 1 are skipped, such as a lone "\r" from CRLF text;
						// kept lines keep any trailing '\r' on their last field.
						if (s.Length > 1)
								results.Add (s.Split (','));
				}
				return results;
		}
		
		
		public static List<string[]> ReadTXTAtLocal (string filePathName)
		{
				
				List<string[]> results = new List<string[]> ();
				// A missing file yields an empty list rather than an error.
				if (!File.Exists (filePathName)) {
						return results;
				}
				
				StreamReader sr = new StreamReader (filePathName);
				string input = string.Empty;
				while (input != null) {
						input = sr.ReadLine ();
						// ReadLine returns null at end of file, which ends the loop; empty lines
						// are skipped.
						if (input!=null && input.Length > 0)
								results.Add (input.Split (','));
				}  
				sr.Close ();  
				return results;
		}
}
