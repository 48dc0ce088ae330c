/*
 * Builds a debug page that writes a typed line to a text file under persistentDataPath and reads
 * the file's first line back for display. execute copies the text field into outText_, Write saves
 * it as UTF-8 and replaces any earlier content, and Read puts the first line into text_, which
 * draw shows. The binary helpers use the same file path.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;

public class DebugMenuFileRW : DebugMenuBase
{
	private enum eItem
	{
		OutText,
		Write,
		Read,
		Text,

		Max
	}

	private const string FileName = "DebugMenuRW.txt";
	/// <summary>
	/// text_ holds the last line read from the file; outText_ holds the text field input.
	/// </summary>
	private string text_ = string.Empty;
	private string outText_ = string.Empty;

	//---------------------------------------------------

	private IEnumerator Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "File"));
	}

	public override void execute()
	{
		varyString((int)eItem.OutText, ref outText_);
		if(isPressCenterButton((int)eItem.Write)){
			writeText(outText_);
		}
		if(isPressCenterButton((int)eItem.Read)){
			text_ = readText();
		}
	}

	public override void draw()
	{
		drawItemCenterOnly((int)eItem.OutText, string.Empty, eItemType.TextField);
		drawItemCenterOnly((int)eItem.Write, "Write");
		drawItemCenterOnly((int)eItem.Read, "Read");
		drawItemCenterOnly((int)eItem.Text, text_);
	}

	void writeText(string text)
	{
		// Passing false for append means each Write replaces the whole file.
		var stream = new StreamWriter(getFilePath(), false, System.Text.Encoding.UTF8);
		stream.WriteLine(text);
		stream.Close();
	}

	string readText()
	{
		// Only the first line is read. Nothing has been written before the first Write.
		if(!File.Exists(getFilePath())) return string.Empty;
		var stream = new StreamReader(getFilePath());
		var text = stream.ReadLine();
		stream.Close();
		return text;
	}

	void writeBytes(byte[] bytes)
	{
		// バイナリ書き込み.
		var stream = new FileStream(getFilePath(), FileMode.Create, FileAccess.Write);
		// The stream was opened with FileMode.Create, so an existing file is replaced by exactly
		// these bytes.
		stream.Write(bytes, 0, bytes.Length);
		stream.Close();
	}

	byte[] readBytes()
	{
		// バイナリ読み込み.
		var stream = new FileStream(getFilePath(), FileMode.Open, FileAccess.Read);
		// The buffer is sized to the whole file, and one Read call is issued for that length.
		byte[] bytes =  new byte[stream.Length];
		stream.Read(bytes, 0, bytes.Length);
		stream.Close();
		return bytes;
	}

	string getFilePath()
	{
		// Text and binary helpers share this path: persistentDataPath followed by
		// "/DebugMenuRW.txt".
		return getDocumentsPath()+"/"+FileName;
	}

	string getDocumentsPath()
	{
		return UnityEngine.Application.persistentDataPath;
	}
}
