/// <summary>
/// セーブのきっかけになった操作（SavePlayerDataのeditType）
/// </summary>
public static class PlayerSaveAction
{
    // 星くずで素材を買った
    public const int BuyMaterial = 5;
}
