// Rows of a table that the client loads and keeps; no file reads their columns.
[System.Serializable]
public class ShopBossSpeakTplItem
{
}
