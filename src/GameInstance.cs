/*
 * Holds game-wide settings for a run, including game type, hero id, a rewarded-video HP bonus, and
 * fixed inventory and retry numbers. It also maps each game type to its grid size.
 */
using UnityEngine ;
using UnityEngine.SceneManagement ;


public class RewardedVideoBonus
{
    public int hp ;
    
    public bool HasValue()
    {
        // Only a positive hp counts as a bonus, so zero or negative means none.
        return 0 < hp ;
    }
} ;

public class GameInstance : MonoBehaviour
{
    public Sprite        BossSpawnImage ;
    public Sprite        BossClearImage ;

    public eGameType       GameType        = eGameType.Single4x4 ;
    public RewardedVideoBonus Bonus          = new RewardedVideoBonus() ;

    public int   HeroID                = 1 ;
    public float HeroAdIgnoreSec       = 600 ;

    public int InventorySlotCount   { get { return 3 ; } }
    public int InventoryUnlockGold  { get { return 50 ; } }
    
    public int FreeRetryBase { get { return 5 ; } }
    
    public bool HasBonus()
    {
        return Bonus != null && Bonus.HasValue() ;
    }

    public CellCount GetGameCellSize()
    {
        switch( GameType )
        {
            // Only Single4x4 maps to a grid. Any other type yields CellCount.zero, and
            // GetGameCellCount passes that through Size.
            case eGameType.Single4x4 :  return new CellCount( 4, 4 ) ;
            default :                   break ;
        }

        return CellCount.zero ;
    }

    public int GetGameCellCount()
    {
        return GetGameCellSize().Size() ;
    }
}
