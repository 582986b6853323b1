/*
 * Plays every music track and sound effect through fixed AudioSources, usually picking a random
 * clip from a per-sound array on each call. Background music uses BgSourceArray: index 0 is the
 * in-game track and index 1 is the start track. Harvest and party events take over through
 * bgSource, and CloseBg brings the game track back. ChangeSound sets effect volume and ChangeMusic
 * sets music volume. ChangeSound also reaches each product's own source through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioControl : MonoBehaviour
{
    public AudioSource buttonSource;
    public AudioSource discoverOnSource;
    public AudioSource expSource;
    public AudioSource otoSource;
    public AudioSource goldreachSource;
    public AudioSource UpgradeSource;
    public AudioSource splotSource;
    public AudioSource shopItemSource;
    public AudioSource bgSource;
    public AudioSource PartyPopUpSource;
    public AudioSource RainPopUpSource;
    public AudioSource playerUpSource;
    public AudioSource openPiceSource;
    public AudioSource pieceReward;
    public AudioSource misionSource;
    public AudioSource houseSource;
    public AudioSource treeSource;
    public AudioSource bunhinSource;

    /// <summary>
    /// Index 0 plays the in-game track from bgClip and index 1 plays the start track from
    /// startClip. OpenHarvest, OpenParty and CloseBg depend on that order.
    /// </summary>
    public AudioSource[] BgSourceArray;


    /// <summary>
    /// There is one clip array per collectable, chosen by the index passed to Collected, from 0 for
    /// arrotCollect up to 24 for duckCollect. Each array needs at least one clip, because
    /// Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    public AudioClip[] arrotCollect;
    public AudioClip[] cadisCollect;
    public AudioClip[] coffeCollect;
    public AudioClip[] peanutCollect;
    public AudioClip[] raspbariCollect;
    public AudioClip[] beanCollect;
    public AudioClip[] snowmenCollect;
    public AudioClip[] cuperCollet;
    public AudioClip[] turtleCollect;
    public AudioClip[] wormCollect;
    public AudioClip[] sheepCollect;
    public AudioClip[] bunnyCollect;
    public AudioClip[] chickenCollect;
    public AudioClip[] fishCollect;
    public AudioClip[] giraffeCollect;
    public AudioClip[] hoursesCollect;
    public AudioClip[] monkeyCollect;
    public AudioClip[] parrotCollect;
    public AudioClip[] pigCollect;
    public AudioClip[] cowCollect;
    public AudioClip[] dinoCollect;
    public AudioClip[] dogCollect;
    public AudioClip[] donkeyCollect;
    public AudioClip[] dragonCollect;
    public AudioClip[] duckCollect;


    /// <summary>
    /// The last entry is the back-button sound. The earlier entries are picked at random for normal
    /// buttons.
    /// </summary>
    public AudioClip[] buttonClip;
    public AudioClip[] expCollect;
    public AudioClip[] discolverClip;
    public AudioClip[] otoClip;
    public AudioClip[] goldReachClip;
    public AudioClip[] splotCollectClip;
    public AudioClip[] splotHarvestClip;
    public AudioClip[] seedUpgradeClip;
    public AudioClip[] goldUpgradeClip;
    public AudioClip[] pieceRewardClip;
    public AudioClip[] bgClip;

    public AudioClip[] startClip;
    public AudioClip[] harvestClip;
    public AudioClip[] highClip;
    public AudioClip[] treClip;
    public AudioClip[] bunhinClip;
    public AudioClip splotUblock;

    public AudioClip coinInit;
    public AudioClip click;

    public void OpenBgGame()
    {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
        // - 1 can be picked.
        BgSourceArray[0].clip = bgClip[Random.Range(0, bgClip.Length)];
        BgSourceArray[0].Play();
    }
    public void Tree()
    {
        treeSource.clip = treClip[Random.Range(0, treClip.Length)];
        treeSource.Play();
    }
    public void Bunhin()
    {
        bunhinSource.clip = bunhinClip[Random.Range(0, bunhinClip.Length)];
        bunhinSource.Play();
    }
    public void OpenBgStart()
    {
        BgSourceArray[1].clip = startClip[Random.Range(0, startClip.Length)];
        BgSourceArray[1].Play();
    }

    public void OpenButtonNormal()
    {
        // The excluded upper bound is Length - 1, so the last clip is never picked. With three
        // clips, the result is index 0 or 1. With a single clip, Range(0, 0) returns 0 and the
        // back sound plays.
        buttonSource.clip = buttonClip[Random.Range(0, buttonClip.Length - 1)];
        buttonSource.Play();
    }
    public void CollectEcp()
    {
        expSource.clip = expCollect[Random.Range(0, expCollect.Length)];
        expSource.Play();
    }
    public void OpenButtonBack()
    {
        buttonSource.clip = buttonClip[buttonClip.Length - 1];
        buttonSource.Play();
    }
    /// <summary>
    /// The index picks a clip directly and must fall within discolverClip. Oto, GoldReach and
    /// OpenPiece follow the same rule.
    /// </summary>
    public void Discover(int index)
    {
        discoverOnSource.clip = discolverClip[index];
        discoverOnSource.Play();
    }
    public void Oto(int index)
    {
        otoSource.clip = otoClip[index];
        otoSource.Play();
    }
    public void GoldReach(int index)
    {
        goldreachSource.clip = goldReachClip[index];
        goldreachSource.Play();
    }
    /// <summary>
    /// Plays whatever clip is already assigned to UpgradeSource; no clip is chosen here.
    /// </summary>
    public void UpGrade()
    {
        UpgradeSource.Play();
    }
    /// <summary>
    /// SplotCollect, SplotHarvest and SplotUnlock share splotSource, so starting one cuts off any
    /// that is playing.
    /// </summary>
    public void SplotCollect()
    {
        splotSource.clip = splotCollectClip[Random.Range(0, splotCollectClip.Length)];
        splotSource.Play();
    }
    public void SplotHarvest()
    {
        splotSource.clip = splotHarvestClip[Random.Range(0, splotHarvestClip.Length)];
        splotSource.Play();
    }
    public void SplotUnlock()
    {
        splotSource.clip = splotUblock;
        splotSource.Play();
    }

    /// <summary>
    /// BuySeed and BuyGold share shopItemSource, so buying in quick succession restarts the sound.
    /// </summary>
    public void BuySeed()
    {
        shopItemSource.clip = seedUpgradeClip[Random.Range(0, seedUpgradeClip.Length)];
        shopItemSource.Play();
    }
    public void BuyGold()
    {
        shopItemSource.clip = goldUpgradeClip[Random.Range(0, goldUpgradeClip.Length)];
        shopItemSource.Play();
    }
    /// <summary>
    /// Stops both background tracks so only the harvest music plays on bgSource. OpenParty does the
    /// same with highClip.
    /// </summary>
    public void OpenHarvest()
    {
        bgSource.clip = harvestClip[Random.Range(0, harvestClip.Length)];
        if (BgSourceArray[1].isPlaying == true)
        {
            BgSourceArray[1].Stop();
        }
        if (BgSourceArray[0].isPlaying == true)
        {
            BgSourceArray[0].Stop();
        }
        bgSource.Play();
    }
    public void OpenParty()
    {
        bgSource.clip = highClip[Random.Range(0, highClip.Length)];
        if (BgSourceArray[1].isPlaying == true)
        {
            BgSourceArray[1].Stop();
        }
        if (BgSourceArray[0].isPlaying == true)
        {
            BgSourceArray[0].Stop();
        }
        bgSource.Play();
    }
    /// <summary>
    /// Resumes only the in-game track. A start track stopped by OpenHarvest or OpenParty stays
    /// stopped.
    /// </summary>
    public void CloseBg()
    {
        BgSourceArray[0].Play();
        bgSource.Stop();
    }
    public void OpenPopupRain()
    {
        RainPopUpSource.Play();
    }
    public void OpenPopUpParty()
    {
        PartyPopUpSource.Play();
    }
  
    /// <summary>
    /// Plays on the caller's own source, so coin sounds from different objects do not cut each
    /// other off on a shared source.
    /// </summary>
    public void CoinInit(AudioSource audi)
    {
        audi.clip = coinInit;
        audi.Play();
    }
    public void OpenPiece(int index)
    {
        pieceReward.clip = pieceRewardClip[index];
        pieceReward.Play();
    }
    /// <summary>
    /// Plays on the caller's source. An index outside 0 to 24 reaches default and plays nothing.
    /// For example, index 19 plays a random clip from cowCollect.
    /// </summary>
    public void Collected(AudioSource audi, int index)
    {
        switch (index)
        {
            case 0:
                audi.clip = arrotCollect[Random.Range(0, arrotCollect.Length)];
                audi.Play();
                break;
            case 1:
                audi.clip = cadisCollect[Random.Range(0, cadisCollect.Length)];
                audi.Play();
                break;
            case 2:
                audi.clip = coffeCollect[Random.Range(0, coffeCollect.Length)];
                audi.Play();
                break;
            case 3:
                audi.clip = peanutCollect[Random.Range(0, peanutCollect.Length)];
                audi.Play();
                break;
            case 4:
                audi.clip = raspbariCollect[Random.Range(0, raspbariCollect.Length)];
                audi.Play();
                break;
            case 5:
                audi.clip = beanCollect[Random.Range(0, beanCollect.Length)];
                audi.Play();
                break;
            case 6:
                audi.clip = snowmenCollect[Random.Range(0, snowmenCollect.Length)];
                audi.Play();
                break;
            case 7:
                audi.clip = cuperCollet[Random.Range(0, cuperCollet.Length)];
                audi.Play();
                break;
            case 8:
                audi.clip = turtleCollect[Random.Range(0, turtleCollect.Length)];
                audi.Play();
                break;
            case 9:
                audi.clip = wormCollect[Random.Range(0, wormCollect.Length)];
                audi.Play();
                break;
            case 10:
                audi.clip = sheepCollect[Random.Range(0, sheepCollect.Length)];
                audi.Play();
                break;
            case 11:
                audi.clip = bunnyCollect[Random.Range(0, bunnyCollect.Length)];
                audi.Play();
                break;
            case 12:
                audi.clip = chickenCollect[Random.Range(0, chickenCollect.Length)];
                audi.Play();
                break;
            case 13:
                audi.clip = fishCollect[Random.Range(0, fishCollect.Length)];
                audi.Play();
                break;
            case 14:
                audi.clip = giraffeCollect[Random.Range(0, giraffeCollect.Length)];
                audi.Play();
                break;
            case 15:
                audi.clip = hoursesCollect[Random.Range(0, hoursesCollect.Length)];
                audi.Play();
                break;
            case 16:
                audi.clip = monkeyCollect[Random.Range(0, monkeyCollect.Length)];
                audi.Play();
                break;
            case 17:
                audi.clip = parrotCollect[Random.Range(0, parrotCollect.Length)];
                audi.Play();
                break;
            case 18:
                audi.clip = pigCollect[Random.Range(0, pigCollect.Length)];
                audi.Play();
                break;
            case 19:
                audi.clip = cowCollect[Random.Range(0, cowCollect.Length)];
                audi.Play();
                break;
            case 20:
                audi.clip = dinoCollect[Random.Range(0, dinoCollect.Length)];
                audi.Play();
                break;
            case 21:
                audi.clip = dogCollect[Random.Range(0, dogCollect.Length)];
                audi.Play();
                break;
            case 22:
                audi.clip = donkeyCollect[Random.Range(0, donkeyCollect.Length)];
                audi.Play();
                break;
            case 23:
                audi.clip = dragonCollect[Random.Range(0, dragonCollect.Length)];
                audi.Play();
                break;
            case 24:
                audi.clip = duckCollect[Random.Range(0, duckCollect.Length)];
                audi.Play();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets effect volume and leaves bgSource and BgSourceArray to ChangeMusic. It also loops over
    /// GameManager.productControl and sets each product's audi, so every product needs an assigned
    /// source before this is called.
    /// </summary>
    public void ChangeSound(float value)
    {
        buttonSource.volume = value;
        discoverOnSource.volume = value;
        expSource.volume = value;
        otoSource.volume = value;
        goldreachSource.volume = value;
        UpgradeSource.volume = value;
        splotSource.volume = value;
        shopItemSource.volume = value;
        PartyPopUpSource.volume = value;
        RainPopUpSource.volume = value;
        playerUpSource.volume = value;
        openPiceSource.volume = value;
        pieceReward.volume = value;
        misionSource.volume = value;
        houseSource.volume = value;
        treeSource.volume = value;
        bunhinSource.volume = value;
        for (int i = 0; i < GameManager.Instance.productControl.Length; i++)
        {
            GameManager.Instance.productControl[i].audi.volume = value;
        }
    }
    /// <summary>
    /// Applies one music volume to bgSource and every BgSourceArray entry, so harvest and party
    /// music follow the same setting as the background tracks.
    /// </summary>
    public void ChangeMusic(float value)
    {
        bgSource.volume = value;
        for (int i = 0; i < BgSourceArray.Length; i++)
        {
            BgSourceArray[i].volume = value;
        }
    }
}
