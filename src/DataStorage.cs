/// <summary>
/// Stores persistent game values through EncryptedPlayerPrefs under fixed key names: the best
/// score, the diamond count, the selected player, per-player purchase flags, the shield count and
/// the sound setting. The static constructor assigns EncryptedPlayerPrefs.keys before any member of
/// this class is first used. Each read returns a default when nothing is stored: 1 for the sound
/// status and 0 for every other value. Purchase flags use one key per player id; for example, id 3
/// gives "PlayerSymbolPurchased3".
/// </summary>
public static class DataStorage
{
    static DataStorage() { EncryptedPlayerPrefs.keys = new string[] { "KEY_PART_1", "KEY_PART_2", "KEY_PART_3" }; }
    public static void StoreBestScore(int score)
    {
        EncryptedPlayerPrefs.SetInt("BestScore", score);
    }

    public static int RetrieveBestScore()
    {
        return EncryptedPlayerPrefs.GetInt("BestScore", 0);
    }

    public static void StoreDiamonds(int diamonds)
    {
        EncryptedPlayerPrefs.SetInt("Diamonds", diamonds);
    }

    public static int RetrieveDiamonds()
    {
        return EncryptedPlayerPrefs.GetInt("Diamonds", 0);
    }

    public static void StoreSelectedPlayerIndex(int playerIndex)
    {
        EncryptedPlayerPrefs.SetInt("SelectedPlayerIndex", playerIndex);
    }

    public static int RetrieveSelectedPlayerIndex()
    {
        return EncryptedPlayerPrefs.GetInt("SelectedPlayerIndex", 0);
    }

    public static void StorePlayerPurchasedSymbol(int playerId, int status)
    {
        EncryptedPlayerPrefs.SetInt("PlayerSymbolPurchased" + playerId, status);
    }

    public static int RetrievePlayerPurchasedSymbol(int playerId)
    {
        return EncryptedPlayerPrefs.GetInt("PlayerSymbolPurchased" + playerId, 0);
    }

    public static void StoreShieldsPurchased(int shields)
    {
        EncryptedPlayerPrefs.SetInt("ShieldsPurchased", shields);
    }

    public static int RetrieveShieldsPurchased()
    {
        return EncryptedPlayerPrefs.GetInt("ShieldsPurchased", 0);
    }

    public static void StoreSoundStatus(int status)
    {
        EncryptedPlayerPrefs.SetInt("SoundStatus", status);
    }

    public static int RetrieveSoundStatus()
    {
        return EncryptedPlayerPrefs.GetInt("SoundStatus", 1);
    }
}
