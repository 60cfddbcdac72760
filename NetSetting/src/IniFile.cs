/*
 * Stores and reads typed settings in one INI file through the kernel32 profile-string functions,
 * passing the file path on every call so no handle is held between calls. Writes turn bools, ints
 * and floats into text. Reads fetch text through ReadString and then parse it, so an absent or
 * empty value falls back to the caller's default.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

public class IniFile
{
    private string m_strFileName;

    [DllImport("kernel32")]
    private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);

    public IniFile(string strFileName)
    {
        m_strFileName = strFileName;
    }

    public void WriteString(string Section, string Key, string Value)
    {
        WritePrivateProfileString(Section, Key, Value, m_strFileName);
    }

    public void WriteBool(string Section, string Key, bool bValue)
    {
        // Stored as lower-case text; ReadBool accepts it in any case.
        if (bValue == true)
            WritePrivateProfileString(Section, Key, "true", m_strFileName);
        else
            WritePrivateProfileString(Section, Key, "false", m_strFileName);
    }

    public void WriteInt(string Section, string Key, int nValue)
    {
        WritePrivateProfileString(Section, Key, nValue.ToString(), m_strFileName);
    }

    public void WriteFloat(string Section, string Key, float fValue)
    {
        // ToString here and float.Parse in ReadFloat both use the current culture, so a file
        // written under one decimal separator may not parse under another.
        WritePrivateProfileString(Section, Key, fValue.ToString(), m_strFileName);
    }

    public string ReadString(string Section, string Key, string strDefaultValue)
    {
        StringBuilder strTemp = new StringBuilder(255);
        // The empty default makes a missing key and an empty value look the same, so both return
        // strDefaultValue; values longer than the 255-character buffer come back cut short.
        GetPrivateProfileString(Section, Key, "", strTemp, 255, m_strFileName);
        string strReadData = strTemp.ToString();
        if (strReadData == "")
            return strDefaultValue;
        else
            return strReadData;
    }

    public bool ReadBool(string Section, string Key, bool bDafaultValue)
    {
        string sRead = ReadString(Section, Key, "");
        if (sRead == "")
            return bDafaultValue;
        else if (sRead.ToUpper() == "TRUE")
            return true;
        else
            return false;
    }

    public int ReadInt(string Section, string Key, int nDafaultValue)
    {
        string sRead = ReadString(Section, Key, "");
        if (sRead == "")
            return nDafaultValue;
        else

            return int.Parse(sRead);
    }

    public float ReadFloat(string Section, string Key, float fDafaultValue)
    {
        string sRead = ReadString(Section, Key, "");
        if (sRead == "")
            return fDafaultValue;
        else
            return float.Parse(sRead);
    }
}
