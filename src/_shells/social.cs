// TEMPORARY shells (owner: social helper). Each type moves to its real file and leaves this one.
using System;
public class FBControl { public class Friend { } }
public class SocialActivities : UnityEngine.MonoBehaviour { }
public enum JobTerminationCode { }
public enum FacebookRequestType { }
public enum FriendsRequestType { }
public enum FriendsListDataType { }
public enum FriendsListPreviewType { }
public class DailyGiftData { }
public enum SpinTheWheelAwardType { }
public class ScratchCardController : UnityEngine.MonoBehaviour { }
public class CameraMasking : UnityEngine.MonoBehaviour { protected virtual void OnEnable() { } protected virtual void Update() { } protected virtual void OnPostRender() { } protected virtual System.Collections.Generic.List<UnityEngine.Vector2> getBrushesPositions(UnityEngine.Vector2 a, UnityEngine.Vector2? b, bool c) { return null; } }
public enum BoosterKeys { } public enum TextureKeys { } public enum LikeUsKeys { } public enum BonusGameKeys { }
public enum TOTKeys { } public enum SyncKeys { } public enum StoreKeys { } public enum SpecialOfferKeys { }
public enum SettingsKeys { } public enum SebastiansCountdownKeys { } public enum ScratchCardKeys { } public enum RoadblockKeys { }
public enum ResultScreenKeys { } public enum RankingsKeys { } public enum RampKeys { } public enum NoVideoAvailableKeys { }
public enum NoInternetKeys { } public enum MessagesKeys { } public enum LivesKeys { } public enum InviteFriendsKeys { }
public enum InLevelPurchaseCharms { } public enum GeneralKeys { } public enum GameUIKeys { } public enum FreeCoinsAwaitKeys { }
public enum EndGameKeys { } public enum DailyGiftKeys { } public enum ClashModeKeys { } public enum BuyGoldKeys { }
public enum BonusGameCongratulationsKeys { }
namespace TOT
{
    public interface ICard { }
    public enum CardPrize { }
    public delegate void CardFlipHandler();
    public delegate void RowActivatedHandler();
    public delegate void GameEndedHandler();
}
