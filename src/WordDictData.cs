[System.Serializable]
public class WordDictData
{
}
