/*
 * Reads and writes a single byte file under Application.persistentDataPath; ReadBytes gives null
 * when nothing has been saved yet.
 */
using System.IO;
using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    private readonly string itsFileName = "UserData.bin";

    // 保存データの読み込み（保存がなければnull）
    public byte[] ReadBytes()
    {
        string thePath = Path.Combine(Application.persistentDataPath, itsFileName);
        return File.Exists(thePath) ? File.ReadAllBytes(thePath) : null;
    }
    // データの保存
    public void WriteBytes(byte[] theBytes)
    {
        // Creates the folder first so the first save succeeds; WriteAllBytes replaces the whole
        // file.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, itsFileName), theBytes);
    }
}
