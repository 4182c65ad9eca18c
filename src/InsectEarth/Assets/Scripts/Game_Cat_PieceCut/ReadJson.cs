/*
 * Lazily created singleton that loads an array of piece records from a JSON text asset under
 * Resources/Configuration and lets callers look one up by piece count and level. The latest record
 * picked is kept as the current one. ReadJsonInfo must run before LoadInformation, because the
 * lookup walks the array it loads.
 */
using UnityEngine;

public class ReadJson
{
    static private ReadJson _instance;
    private string m_JsonPath = "Configuration/";
    private PieceInformation[] m_Datas;
    private PieceInformation m_CurrentInformation;

    private ReadJson()
    {
    }

    static public ReadJson getInstance()
    {
        if (_instance == null)
        {
            _instance = new ReadJson();
        }
        return _instance;
    }

    /// <summary>
    /// 当前信息
    /// </summary>
    public PieceInformation CurrentInformation
    {
        get
        {
            return m_CurrentInformation;
        }
        set
        {
            m_CurrentInformation = value;
        }
    }

    /// <summary>
    /// 读取信息
    /// </summary>
    /// <param name="_name"></param>
    public void ReadJsonInfo(string _name)
    {
        //加载文本文件
        TextAsset _textAsset = Resources.Load<TextAsset>(m_JsonPath + _name);
        if (!string.IsNullOrEmpty(_textAsset.text))
        {
            DataList dataList = JsonUtility.FromJson<DataList>(_textAsset.text);
            m_Datas = dataList.dataList;
        }
        // If the text was empty, this reuses whatever array an earlier call loaded. The first
        // record becomes current.
        CurrentInformation = m_Datas[0];
    }

    public PieceInformation LoadInformation(int pieceNum, int level)
    {
        for (int i = 0; i < m_Datas.Length; i++)
        {
            if (m_Datas[i].pieceNum == pieceNum && m_Datas[i].level == level)
            {
                // The first record matching both values wins and becomes current. With no match,
                // the current record is left unchanged.
                m_CurrentInformation = m_Datas[i];
                return m_CurrentInformation;
            }
        }
        //没有找到文件内容，发送错误信息
        Debug.Log("Doesn't Find Piece Information!");
        return null;
    }
}
