/*
 * Static helpers for text file encodings. IsUTF16LE checks the first two bytes for the FF FE byte
 * order mark. Every conversion overload passes through the four-argument EncodeChangeOverWrite,
 * which reads the whole file into one string and then writes it out in the new encoding.
 */
using System.Text;
using System.IO;

namespace CommonLib {
	public class CFileIO {
		/// <summary>
		/// ファイルがUTF-16LEかチェックする
		/// </summary>
		/// <param name="FileName">ファイル名</param>
		public static bool IsUTF16LE(string FileName) {
			BinaryReader rdr;
			byte[] buffer;
			bool bRet = false;
			buffer = new byte [2];
			// A file shorter than two bytes leaves the zeroed buffer partly unfilled, so the check
			// fails and the method returns false.
			rdr = new BinaryReader(File.OpenRead(FileName));

			rdr.Read(buffer, 0, 2);
			rdr.Close();
			if (buffer[0] == 0xFF && buffer[1] == 0xFE) {
				bRet = true;
			}
			return bRet;
		}
		public static void SjisToUTF16LE(string srcFile, string dstFile){
			// Code page 932 is Shift_JIS, and "UTF-16" is .NET's little-endian Unicode encoding,
			// whose FF FE preamble is what IsUTF16LE looks for.
			EncodeChangeOverWrite(srcFile, System.Text.Encoding.GetEncoding(932), dstFile, System.Text.Encoding.GetEncoding("UTF-16"));
		}
		public static void SjisToUTF16LE(string srcFile){
			EncodeChangeOverWrite(srcFile, System.Text.Encoding.GetEncoding(932), srcFile, System.Text.Encoding.GetEncoding("UTF-16"));
		}
		public static void EncodeChangeOverWrite(string srcFile, System.Text.Encoding srcEnc, System.Text.Encoding dstEnc){
			EncodeChangeOverWrite(srcFile, srcEnc, srcFile, dstEnc);
		}
		public static void EncodeChangeOverWrite(string srcFile, System.Text.Encoding srcEnc, string dstFile, System.Text.Encoding dstEnc){
			// ファイルを変換元のエンコードで開く
			StreamReader cReader = new StreamReader(srcFile, srcEnc);
			// ファイルの内容をすべて読み込む
			string sText = cReader.ReadToEnd();
			// The reader is closed and the full text is already in memory before the writer
			// truncates dstFile, so srcFile and dstFile may be the same path.
			cReader.Close();
			
			// ファイルを変換先のエンコードで保存する
			StreamWriter sWriter = new StreamWriter(dstFile, false, dstEnc);
			sWriter.Write(sText);
			sWriter.Close();
		}
	}
}
