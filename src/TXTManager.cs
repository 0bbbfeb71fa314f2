/*
 * A lazily created plain-class singleton over System.IO: LoadFile returns every line as an
 * ArrayList, and CreateFile appends one line, first creating the folder and the file if needed.
 */
using System.Collections;
using System.IO;

/// <summary>
/// 文本存档：一行一条记录
/// </summary>
public class TXTManager
{
	static TXTManager instance;

	public static TXTManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TXTManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// 读出文件的每一行，文件不存在时返回 null
	/// </summary>
	public ArrayList LoadFile(string path, string name)
	{
		string file = Path.Combine(path, name);
		if (!File.Exists(file))
		{
			return null;
		}
		return new ArrayList(File.ReadAllLines(file));
	}

	/// <summary>
	/// 在文件末尾追加一行，文件不存在时先建立
	/// </summary>
	public void CreateFile(string path, string name, string info)
	{
		Directory.CreateDirectory(path);
		using (StreamWriter sw = File.AppendText(Path.Combine(path, name)))
		{
			sw.WriteLine(info);
		}
	}

	public void DeleteFile(string path, string name)
	{
		// File.Delete raises no error when the file is missing, but it does when the folder is
		// missing.
		File.Delete(Path.Combine(path, name));
	}
}
