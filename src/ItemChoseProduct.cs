/*
 * Drives one crop card on the crop-picking screen. Each Init overload fills the card from a
 * DataZiggProduct: it stores the product in d and sizes the tile grid to 2x2, 3x3 or 4x4 by level.
 * It then colours the imgColor tiles, toggles the lock and frame objects, finds the product's slot
 * in GameManager.Instance.baseProducts and keeps it in indexProduct, and writes a boost
 * percentage. ClickMe, buyVipPlant and buyGoldenPlant read d and indexProduct to plant the crop or
 * start a purchase, so an Init with non-null data has to run first. showStatus copies the same
 * product into shared detail widgets that GameManager holds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both Init overloads write imgColor[0] to imgColor[15] and imgLock[4] directly, so the inspector
/// arrays need at least 16 and 5 entries. Fewer entries throw IndexOutOfRangeException as soon as a
/// level-4-or-higher or level-0 product is shown.
/// </summary>
public class ItemChoseProduct : MonoBehaviour
{
    public Image imgFrame;
    public Image imgAva;
    public Image imgBg;
    public GameObject txtObj;
    public GameObject objLock;
    public GameObject iconvip;
    public GameObject btnBuyPlant;
    /// <summary>
    /// Tiles of the upgrade grid. Only the first 4, 9 or 16 are shown, for levels 0–1, 2–3 and 4
    /// and up. Any extra tiles are hidden by most branches.
    /// </summary>
    public Image[] imgColor;
    /// <summary>
    /// Lock overlays. In the level-0 path, entries 0–3 cover the four tiles one by one, and entry 4
    /// is the lock for the whole card.
    /// </summary>
    public Image[] imgLock;
    public GridLayoutGroup gridLayout;
    /// <summary>
    /// Supplies the width and height that each branch divides to get gridLayout.cellSize.
    /// </summary>
    public RectTransform rect;
    /// <summary>
    /// Written only for levels 2 and up, the same branches that switch txtObj on; levels 0 and 1
    /// hide txtObj instead.
    /// </summary>
    public Text txtBoots;
    public Text txtnamePlant;
    
    
    /// <summary>
    /// Set only when Init receives non-null data. A null Init returns early and leaves d as it was.
    /// ClickMe does nothing while d is null, and showStatus shows its coming-soon view instead.
    /// </summary>
    DataZiggProduct d;
    /// <summary>
    /// When true, golden or quality-4 products get the planting-screen handling: a level-0 card
    /// redrawn with its Cu tiles, btnBuyPlant toggled and txtnamePlant filled.
    /// </summary>
    public bool choosePlant;
    /// <summary>
    /// Optional; every Play call is guarded by a null check, so the card works without an
    /// Animation.
    /// </summary>
    public Animation anim;
    /// <summary>
    /// Position of d in GameManager.Instance.baseProducts. It keeps its old value, 0 at start, when
    /// no idProduct matches or the branch skips the lookup. ClickMe and both buy methods use it to
    /// pick the ground slot and the unlock price.
    /// </summary>
    int indexProduct = 0;

    /// <summary>
    /// Draws the card for a level given by the caller, not the one stored in the data. Only the
    /// tile count and colours follow that level. No tile is ever marked as set, and no frame
    /// sprite, iconvip or imgBg sprite is touched.
    /// </summary>
    public void Init(DataZiggProduct dataZiggProduct, int index)
    {

        // Null data draws a fully locked, empty card: the whole-card lock and every imgLock
        // overlay on, the text hidden, and the frame reset to frameSpr[0] and hidden.
        if (dataZiggProduct == null)
        {
            if (gridLayout.gameObject.activeSelf == true)
                gridLayout.gameObject.SetActive(false);

            // lọc khung lock
            if (objLock.activeSelf == false)
                objLock.SetActive(true);
            for (int c = 0; c < imgLock.Length; c++)
            {
               
                imgLock[c].gameObject.SetActive(true);  
            }
            // đóng text
            if (txtObj.activeSelf == true)
                txtObj.SetActive(false);
            // reset khung ava
            imgFrame.sprite = GameManager.Instance.frameSpr[0];

            if(imgFrame.gameObject.activeSelf== true)
                imgFrame.gameObject.SetActive(false);
            // Returning here skips the assignment to d, so a reused card keeps the product from
            // its last non-null Init for clicks.
            return;
        }

        
        d = dataZiggProduct;

        if (gridLayout.gameObject.activeSelf == false)
            gridLayout.gameObject.SetActive(true);

        #region lvl mặc định
        int total = 0;
        // The switch reads the index argument. The default branch below reads
        // dataZiggProduct.index for its colour parity and boost value, so the two can differ.
        switch (index)
        {
            case 0:
                // Two columns and two rows. For a 200×200 rect each cell is 100×100. The 3x3
                // branches give 66.7×66.7 and the 4x4 ones 50×50.
                gridLayout.cellSize = new Vector2(rect.rect.width / 2, rect.rect.height / 2);

                // lọc khung lock
                if (objLock.activeSelf == false)
                    objLock.SetActive(true);

                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
                total = 0;
                // lock mặc định quang cảnh ở lvl 0 tất cả đều lock
                imgLock[4].gameObject.SetActive(true);

                // reset khung ava
                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);

                
                // Level 0 sets only the background colour. imgAva, the imgColor tiles and
                // indexProduct keep whatever an earlier Init left.
                imgBg.color = GameManager.Instance.frameColor[0];

                // đóng text
                if (txtObj.activeSelf == true)
                    txtObj.SetActive(false);
                break;
            case 1:
                gridLayout.cellSize = new Vector2(rect.rect.width / 2, rect.rect.height / 2);

                // open khung lock
                if (objLock.activeSelf == true)
                    objLock.SetActive(false);

                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
               
                // Level 1 paints the four 2x2 tiles in the base colour frameColor[0] and then
                // hides the rest, so tiles from a larger earlier layout do not show.
                for (int a = 0; a < 4; a++)
                {
                    imgColor[a].color = GameManager.Instance.frameColor[0];
                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 4; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }
                imgBg.color = GameManager.Instance.frameColor[0];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    // Linear search by idProduct. The first match sets the avatar to that
                    // product's default ground sprite at native size and records its position.
                    // With no match the old sprite and indexProduct stay.
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                if (txtObj.activeSelf == true)
                    txtObj.SetActive(false);
                break;
            case 2:
                // Levels 2 and 3 use nine tiles in a 3x3 grid. Each level takes its own frameColor
                // entry for tiles and background: 1 for level 2, 2 for level 3.
                gridLayout.cellSize = new Vector2(rect.rect.width/3, rect.rect.height / 3);
                
                // open khung lock
                if (objLock.activeSelf == true)
                    objLock.SetActive(false);

                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
                for (int a = 0; a < 9; a++)
                {
                    imgColor[a].color = GameManager.Instance.frameColor[1];
                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 9; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }
                imgBg.color = GameManager.Instance.frameColor[1];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }
                // The boost shown for a fixed level comes from StartBootsQuality at that level's
                // tier: entry 1 for level 2, 2 for level 3, 3 for level 4. GetTextUnit formats the
                // number before "%" is added.
                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[1]) +"%";

                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            case 3:
                gridLayout.cellSize = new Vector2(rect.rect.width / 3, rect.rect.height / 3);

                // open khung lock
                if (objLock.activeSelf == true)
                    objLock.SetActive(false);

                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
                for (int a = 0; a < 9; a++)
                {
                    imgColor[a].color = GameManager.Instance.frameColor[2];
                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 9; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }
                imgBg.color = GameManager.Instance.frameColor[2];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[2]) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            case 4:
                // Level 4 fills exactly 16 tiles. It has no loop hiding tiles past 16, so any
                // extra imgColor entries keep their last state.
                gridLayout.cellSize = new Vector2(rect.rect.width / 4, rect.rect.height / 4);

                // open khung lock
                if (objLock.activeSelf == true)
                    objLock.SetActive(false);
                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
                for (int a = 0; a < 16; a++)
                {
                    imgColor[a].color = GameManager.Instance.frameColor[3];
                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                imgBg.color = GameManager.Instance.frameColor[3];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[3]) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            default:
                gridLayout.cellSize = new Vector2(rect.rect.width / 4, rect.rect.height / 4);
                if (imgFrame.gameObject.activeSelf == true)
                    imgFrame.gameObject.SetActive(false);
                if (objLock.activeSelf == true)
                    objLock.SetActive(false);

                // Levels above 4 alternate by dataZiggProduct.index: odd uses frameColor[4], even
                // uses frameColor[5], for both tiles and background.
                if (dataZiggProduct.index % 2 == 1)
                {
                    for (int a = 0; a < 16; a++)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[4];
                        if (imgColor[a].gameObject.activeSelf == false)
                            imgColor[a].gameObject.SetActive(true);
                    }
                    imgBg.color = GameManager.Instance.frameColor[4];
                }
                else
                {
                    for (int a = 0; a < 16; a++)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[5];
                        if (imgColor[a].gameObject.activeSelf == false)
                            imgColor[a].gameObject.SetActive(true);
                    }
                    imgBg.color = GameManager.Instance.frameColor[5];
                }

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }
                
                // The boost grows by speedBoots for each step away from 4 in either direction.
                // With data index 6 the text is baseBoots + 2 × speedBoots. Index 2 gives the
                // same, because (-2 + 4) is also 2.
                if (dataZiggProduct.index >= 4)
                    txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.baseBoots + (dataZiggProduct.index - 4) * GameManager.Instance.speedBoots)+ "%";
                else
                    txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.baseBoots + (-dataZiggProduct.index + 4) * GameManager.Instance.speedBoots) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
        }
        #endregion

        
    }
    
    /// <summary>
    /// Draws the card from the product's own stored level. At each level, tiles whose flag in the
    /// matching array (normal, Cu, silver, gold, blue or blue1) is set take the next tier's colour.
    /// It also sets the frame sprite, iconvip, the imgBg sprite and, with choosePlant, the plant
    /// button and name.
    /// </summary>
    public void Init(DataZiggProduct dataZiggProduct)
    {

        if (dataZiggProduct == null)
        {
            // Same locked placeholder as the other overload; again d and indexProduct are left
            // untouched.
            if (gridLayout.gameObject.activeSelf == true)
                gridLayout.gameObject.SetActive(false);

            // lọc khung lock
            if (objLock.activeSelf == false)
                objLock.SetActive(true);
            for (int c = 0; c < imgLock.Length; c++)
            {

                imgLock[c].gameObject.SetActive(true);
            }
            // đóng text
            if (txtObj.activeSelf == true)
                txtObj.SetActive(false);
            // reset khung ava
            imgFrame.sprite = GameManager.Instance.frameSpr[0];

            if (imgFrame.gameObject.activeSelf == true)
                imgFrame.gameObject.SetActive(false);
            return;
        }


        d = dataZiggProduct;

        if (gridLayout.gameObject.activeSelf == false)
            gridLayout.gameObject.SetActive(true);

        #region lvl động
        int total = 0;
        // From here every branch counts set tiles into total by decrementing it. total stays 0
        // only when no tile is set, and that decides whether imgFrame is shown.
        switch (dataZiggProduct.index)
        {
            case 0:
                gridLayout.cellSize = new Vector2(rect.rect.width / 2, rect.rect.height / 2);

                // lọc khung lock
                if (objLock.activeSelf == false)
                    objLock.SetActive(true);

                // reset khung ava
                if (imgFrame.gameObject.activeSelf == false)
                    imgFrame.gameObject.SetActive(true);
                total = 0;
                // Levels 0 and 1 use frameSpr[0], 2 and 3 use frameSpr[1], and 4 and above use
                // frameSpr[2].
                imgFrame.sprite = GameManager.Instance.frameSpr[0];

                // dữ liệu các level quan cảnh
                for (int c = 0; c < 4; c++)
                {
                    // In level 0 a zero in normal marks a locked tile: it turns black and gets its
                    // own lock overlay. Any non-zero value unlocks it in frameColor[0] and counts
                    // toward total.
                    if (dataZiggProduct.normal[c] == 0)
                    {
                        imgColor[c].color = Color.black;
                        if (imgLock[c].gameObject.activeSelf == false)
                            imgLock[c].gameObject.SetActive(true);
                    }
                    else
                    {
                        imgColor[c].color = GameManager.Instance.frameColor[0];
                        total--;
                        if (imgLock[c].gameObject.activeSelf == true)
                            imgLock[c].gameObject.SetActive(false);
                    }

                    if (imgColor[c].gameObject.activeSelf == false)
                        imgColor[c].gameObject.SetActive(true);
                }

                // đóng mở lock all
                if (total == 0)
                {
                    // If normal is all zeros, total stays 0, the whole-card lock shows and the
                    // frame hides. With normal {1,0,0,1}, total ends at -2, so the card lock hides
                    // and the frame shows.
                    imgLock[4].gameObject.SetActive(true);
                    if (imgFrame.gameObject.activeSelf == true)
                        imgFrame.gameObject.SetActive(false);
                }
                else
                {
                    imgLock[4].gameObject.SetActive(false);
                    if (imgFrame.gameObject.activeSelf == false)
                        imgFrame.gameObject.SetActive(true);
                }

                // tắt color coler dư
                for (int a = 4; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }
                imgBg.color = GameManager.Instance.frameColor[0];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                // đóng text
                if (txtObj.activeSelf == true)
                    txtObj.SetActive(false);

                // For golden or quality-4 products on the planting screen, a level-0 card is
                // redrawn like level 1 from its Cu flags. The lock is removed and anim plays.
                if (choosePlant)
                {
                    if (d.idProduct.Contains("golden") || GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == Quality.vip)
                    {
                        if (d.index == 0)
                        {
                            gridLayout.cellSize = new Vector2(rect.rect.width / 2, rect.rect.height / 2);
                            if (anim != null)
                                anim.Play();

                            if (objLock.activeSelf == true)
                                objLock.SetActive(false);
                            imgFrame.sprite = GameManager.Instance.frameSpr[0];
                            // total is not reset before this loop, so set flags from normal and
                            // from Cu add together. A card with any normal tile set keeps its
                            // frame even when every Cu flag is 0.
                            for (int c = 0; c < 4; c++)
                            {
                                if (dataZiggProduct.Cu[c] == 1)
                                {
                                    imgColor[c].color = GameManager.Instance.frameColor[1];
                                    total--;
                                }
                                else
                                {
                                    imgColor[c].color = GameManager.Instance.frameColor[0];
                                }

                                if (imgColor[c].gameObject.activeSelf == false)
                                    imgColor[c].gameObject.SetActive(true);
                            }
                            // tắt color coler dư
                            for (int a = 4; a < imgColor.Length; a++)
                            {
                                if (imgColor[a].gameObject.activeSelf == true)
                                    imgColor[a].gameObject.SetActive(false);
                            }

                            // đóng mở lock all
                            if (total == 0)
                            {
                                if (imgFrame.gameObject.activeSelf == true)
                                    imgFrame.gameObject.SetActive(false);
                            }
                            else
                            {
                                if (imgFrame.gameObject.activeSelf == false)
                                    imgFrame.gameObject.SetActive(true);
                            }

                            imgBg.color = GameManager.Instance.frameColor[0];

                            // lấy sprite sỏ
                            for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                            {
                                if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                                {
                                    imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                                    imgAva.SetNativeSize();
                                    indexProduct = a;
                                    break;
                                }
                            }

                            // đóng text
                            if (txtObj.activeSelf == true)
                                txtObj.SetActive(false);
                        }
                    }
                }
                break;
            case 1:
                // Level 1 reads the four Cu flags. A 1 paints the tile in frameColor[1], any other
                // value in frameColor[0], so flagged tiles show the next tier's colour.
                gridLayout.cellSize = new Vector2(rect.rect.width / 2, rect.rect.height / 2);
                if (anim != null)
                    anim.Play();

                if (objLock.activeSelf == true)
                    objLock.SetActive(false);
                imgFrame.sprite = GameManager.Instance.frameSpr[0];
                for (int a = 0; a < 4; a++)
                {
                    if (dataZiggProduct.Cu[a] == 1)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[1];
                        total--;
                    }
                    else
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[0];
                    }

                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 4; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }

                // đóng mở lock all
                if (total == 0)
                {
                    // No Cu flag set means total is 0 and the frame is hidden; one or more flags
                    // show it.
                    if (imgFrame.gameObject.activeSelf == true)
                        imgFrame.gameObject.SetActive(false);
                }
                else
                {
                    if (imgFrame.gameObject.activeSelf == false)
                        imgFrame.gameObject.SetActive(true);
                }
                imgBg.color = GameManager.Instance.frameColor[0];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                // đóng text
                if (txtObj.activeSelf == true)
                    txtObj.SetActive(false);
                break;
            case 2:
                gridLayout.cellSize = new Vector2(rect.rect.width / 3, rect.rect.height / 3);
                if (anim != null)
                    anim.Play();

                if (objLock.activeSelf == true)
                    objLock.SetActive(false);
                // Levels 2 and 3 switch to the second frame sprite and the 3x3 grid.
                imgFrame.sprite = GameManager.Instance.frameSpr[1];
                for (int a = 0; a < 9; a++)
                {
                    // Level 2 reads nine silver flags. A 1 gives frameColor[2], otherwise
                    // frameColor[1], and each 1 lowers total.
                    if (dataZiggProduct.silver[a] == 1)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[2];
                        total--;
                    }
                    else
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[1];
                    }

                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // đóng mở lock all
                if (total == 0)
                {
                    if (imgFrame.gameObject.activeSelf == true)
                        imgFrame.gameObject.SetActive(false);
                }
                else
                {
                    if (imgFrame.gameObject.activeSelf == false)
                        imgFrame.gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 9; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }
                imgBg.color = GameManager.Instance.frameColor[1];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[1]) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            case 3:
                gridLayout.cellSize = new Vector2(rect.rect.width / 3, rect.rect.height / 3);
                if (anim != null)
                    anim.Play();

                if (objLock.activeSelf == true)
                    objLock.SetActive(false);
                imgFrame.sprite = GameManager.Instance.frameSpr[1];
                for (int a = 0; a < 9; a++)
                {
                    // Level 3 works the same over nine gold flags, with frameColor[3] for set
                    // tiles and frameColor[2] for the rest.
                    if (dataZiggProduct.gold[a] == 1)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[3];
                        total--;
                    }
                    else
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[2];
                    }

                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // đóng mở lock all
                if (total == 0)
                {
                    if (imgFrame.gameObject.activeSelf == true)
                        imgFrame.gameObject.SetActive(false);
                }
                else
                {
                    if (imgFrame.gameObject.activeSelf == false)
                        imgFrame.gameObject.SetActive(true);
                }
                // tắt color coler dư
                for (int a = 9; a < imgColor.Length; a++)
                {
                    if (imgColor[a].gameObject.activeSelf == true)
                        imgColor[a].gameObject.SetActive(false);
                }

                imgBg.color = GameManager.Instance.frameColor[2];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[2]) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            case 4:
                gridLayout.cellSize = new Vector2(rect.rect.width / 4, rect.rect.height / 4);

                if (objLock.activeSelf == true)
                    objLock.SetActive(false);

                if (anim != null)
                    anim.Play();
                // Level 4 and above use the third frame sprite.
                imgFrame.sprite = GameManager.Instance.frameSpr[2];
                for (int a = 0; a < 16; a++)
                {
                    // Level 4 reads sixteen blue flags: frameColor[4] when set, frameColor[3]
                    // otherwise. Tiles past 16 are not hidden in this branch.
                    if (dataZiggProduct.blue[a] == 1)
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[4];
                        total--;
                    }
                    else
                    {
                        imgColor[a].color = GameManager.Instance.frameColor[3];
                    }

                    if (imgColor[a].gameObject.activeSelf == false)
                        imgColor[a].gameObject.SetActive(true);
                }
                // đóng mở lock all
                if (total == 0)
                {
                    if (imgFrame.gameObject.activeSelf == true)
                        imgFrame.gameObject.SetActive(false);
                }
                else
                {
                    if (imgFrame.gameObject.activeSelf == false)
                        imgFrame.gameObject.SetActive(true);
                }
                imgBg.color = GameManager.Instance.frameColor[3];

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }

                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.StartBootsQuality[3]) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
            default:
                gridLayout.cellSize = new Vector2(rect.rect.width / 4, rect.rect.height / 4);
                if (anim != null)
                    anim.Play();

                if (objLock.activeSelf == true)
                    objLock.SetActive(false);
                imgFrame.sprite = GameManager.Instance.frameSpr[2];
                // Above level 4, odd levels read blue1 and even levels read blue. Each parity has
                // its own base colour and set colour.
                if (dataZiggProduct.index % 2 == 1)
                {
                    for (int a = 0; a < 16; a++)
                    {
                        // Odd levels: a set blue1 tile is frameColor[5] on a frameColor[4] base
                        // and background.
                        if (dataZiggProduct.blue1[a] == 1)
                        {
                            imgColor[a].color = GameManager.Instance.frameColor[5];
                            total--;
                        }
                        else
                        {
                            imgColor[a].color = GameManager.Instance.frameColor[4];
                        }

                        if (imgColor[a].gameObject.activeSelf == false)
                            imgColor[a].gameObject.SetActive(true);
                    }
                    // đóng mở lock all
                    if (total == 0)
                    {
                        if (imgFrame.gameObject.activeSelf == true)
                            imgFrame.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (imgFrame.gameObject.activeSelf == false)
                            imgFrame.gameObject.SetActive(true);
                    }

                    imgBg.color = GameManager.Instance.frameColor[4];
                }
                else
                {
                    for (int a = 0; a < 16; a++)
                    {
                        // Even levels reverse the pair: a set blue tile is frameColor[4] on a
                        // frameColor[5] base and background.
                        if (dataZiggProduct.blue[a] == 1)
                        {
                            imgColor[a].color = GameManager.Instance.frameColor[4];
                            total--;
                        }
                        else
                        {
                            imgColor[a].color = GameManager.Instance.frameColor[5];
                        }

                        if (imgColor[a].gameObject.activeSelf == false)
                            imgColor[a].gameObject.SetActive(true);
                    }
                    // đóng mở lock all
                    if (total == 0)
                    {
                        if (imgFrame.gameObject.activeSelf == true)
                            imgFrame.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (imgFrame.gameObject.activeSelf == false)
                            imgFrame.gameObject.SetActive(true);
                    }

                    imgBg.color = GameManager.Instance.frameColor[5];
                }

                // lấy sprite sỏ
                for (int a = 0; a < GameManager.Instance.baseProducts.Length; a++)
                {
                    if (dataZiggProduct.idProduct == GameManager.Instance.baseProducts[a].idProduct)
                    {
                        imgAva.sprite = GameManager.Instance.baseProducts[a].defaultGroundSpr;
                        imgAva.SetNativeSize();
                        indexProduct = a;
                        break;
                    }
                }
                // Stored levels above 4 add speedBoots for each level past 5. Level 5 shows
                // baseBoots, and level 7 shows baseBoots + 2 × speedBoots.
                txtBoots.text = GameManager.Instance.GetTextUnit(GameManager.Instance.baseBoots + (dataZiggProduct.index - 5) * GameManager.Instance.speedBoots) + "%";
                if (txtObj.activeSelf == false)
                    txtObj.SetActive(true);
                break;
        }
        #endregion
        #region Icon vip
        // iconvip is optional. When it is present, it is shown only for products whose qualityItem
        // is 4.
        if (iconvip != null)
        {
            if (GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == Quality.vip)
            {
                iconvip.SetActive(true);
            }
            else
            {
                iconvip.SetActive(false);
            }
        }
        #endregion
        // The background sprite comes from avaKhung. qualityItem -1 uses entry 5, an idProduct
        // containing "golden" uses entry 6, and any other value indexes directly, so a product
        // with qualityItem 2 gets avaKhung[2].
        if (GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == -1)
        {
            imgBg.sprite = GameManager.Instance.avaKhung[5];
        }
        else
        {
            if(d.idProduct.Contains("golden"))
            {
                imgBg.sprite = GameManager.Instance.avaKhung[6];
            }
            else 
            {
                imgBg.sprite = GameManager.Instance.avaKhung[GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem];
            }
        }	    
        // On the planting screen the buy button follows ownership for golden and quality-4
        // products. It shows at level 0 and hides from level 1 up, and the card also shows the
        // product name.
        if (choosePlant)
        {
            if (d.idProduct.Contains("golden") || GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == Quality.vip)
            {
                if (d.index >= 1)
                {
                    btnBuyPlant.SetActive(false);
                }
                else
                {
                    btnBuyPlant.SetActive(true);
                }
                txtnamePlant.text = GameManager.Instance.GetBaseProduct(d.idProduct).nameProduct;
            }
        }
    }


    /// <summary>
    /// Acts on the product last given to Init. With a level above 0 it plants straight away at the
    /// unlock price. At level 0 it starts a purchase for quality-4 or golden products and does
    /// nothing for others.
    /// </summary>
    public void ClickMe()
    {
        if (d == null) return;
        // Any level above 0 counts as owned here; level 0 and below take the purchase path.
        if (d.index > 0)
        {
            #region chọn plant từ cửa hàng
            // The quality-4 test comes before the golden test, so a product that matches both
            // follows the quality-4 rule.
            if (GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == 4)
            {
                // Quality-4 products plant only from level 2, the level the purchase callback
                // writes. At level 1 a click does nothing.
                if (d.index >= 2)
                {
                    // tiền trù đi profit
                    GameManager.Instance.Profit -= GameManager.Instance.priceUnlock[GameManager.Instance.baseProducts[indexProduct].indexGround];
                    // The crop goes to the productControl at the product's indexGround, the same
                    // index used for the price. The gameplay UI is then shown and the picker
                    // closed. Profit is reduced before PlantCallBack runs.
                    GameManager.Instance.productControl[GameManager.Instance.baseProducts[indexProduct].indexGround].PlantCallBack(GameManager.Instance.baseProducts[indexProduct]);
                    GameManager.Instance.uIControl.obj.SetActive(true);
                    GameManager.Instance.uIControl.gameplayObj.SetActive(true);
                    GameManager.Instance.choseProductControl.Close();
                }
            }
            else if (d.idProduct.Contains("golden"))
            {
                // Golden products plant from level 1 up.
                if (d.index >= 1)
                {
                    // tiền trù đi profit
                    GameManager.Instance.Profit -= GameManager.Instance.priceUnlock[GameManager.Instance.baseProducts[indexProduct].indexGround];
                    GameManager.Instance.productControl[GameManager.Instance.baseProducts[indexProduct].indexGround].PlantCallBack(GameManager.Instance.baseProducts[indexProduct]);
                    GameManager.Instance.uIControl.obj.SetActive(true);
                    GameManager.Instance.uIControl.gameplayObj.SetActive(true);
                    GameManager.Instance.choseProductControl.Close();
                }
            }
            else
            {
                // tiền trù đi profit
                GameManager.Instance.Profit -= GameManager.Instance.priceUnlock[GameManager.Instance.baseProducts[indexProduct].indexGround];
                // Other products plant on any click at level 1 and up, always charging priceUnlock
                // for their ground.
                GameManager.Instance.productControl[GameManager.Instance.baseProducts[indexProduct].indexGround].PlantCallBack(GameManager.Instance.baseProducts[indexProduct]);
                GameManager.Instance.uIControl.obj.SetActive(true);
                GameManager.Instance.uIControl.gameplayObj.SetActive(true);
                GameManager.Instance.choseProductControl.Close();
            }

            
            #endregion
        }
        else
        {
            // At level 0 only quality-4 and golden products start a purchase; other products
            // ignore the click.
            if (GameManager.Instance.GetBaseProduct(d.idProduct).qualityItem == 4)
            {
                buyVipPlant();
            }
            else if (d.idProduct.Contains("golden"))
            {
                buyGoldenPlant();
            }
        }


    }

    /// <summary>
    /// Starts the in-app purchase for a quality-4 crop. The work done after payment lives in the
    /// callback passed to BuyProductID.
    /// </summary>
    public void buyVipPlant()
    {
        // The lambda reads d and indexProduct when it runs, not when the purchase starts. If this
        // card is given another product by Init before then, the unlock and planting apply to the
        // new product.
        IapControl.Instance.BuyProductID("unlockvipplant", () =>
        {
            // Writing level 2 into the stored data makes later ClickMe calls take the owned path.
            // It also makes Init draw the card at level 2 with silver tiles.
            GameManager.Instance.GetDataZigg(d.idProduct).index = 2;
            // A bought crop is still charged its priceUnlock from Profit, then planted the same
            // way as an owned one.
            GameManager.Instance.Profit -= GameManager.Instance.priceUnlock[GameManager.Instance.baseProducts[indexProduct].indexGround];
            GameManager.Instance.productControl[GameManager.Instance.baseProducts[indexProduct].indexGround].PlantCallBack(GameManager.Instance.baseProducts[indexProduct]);
            GameManager.Instance.uIControl.obj.SetActive(true);
            GameManager.Instance.uIControl.gameplayObj.SetActive(true);
            GameManager.Instance.choseProductControl.Close();
            // Planting and purchase events are logged after the UI has switched back to gameplay.
            GameManager.Instance.LogEventPlant(d.idProduct);
            GameManager.Instance.LogEventTop(0, 5);
        }
        );
    }

    /// <summary>
    /// Same flow as buyVipPlant for golden crops, with its own product id and LogEventTop
    /// arguments. It also sets the level to 2, which clears the golden planting threshold of 1.
    /// </summary>
    public void buyGoldenPlant()
    {
        IapControl.Instance.BuyProductID("unlockgoldenplantnew", () =>
        {
            GameManager.Instance.GetDataZigg(d.idProduct).index = 2;
            GameManager.Instance.Profit -= GameManager.Instance.priceUnlock[GameManager.Instance.baseProducts[indexProduct].indexGround];
            GameManager.Instance.productControl[GameManager.Instance.baseProducts[indexProduct].indexGround].PlantCallBack(GameManager.Instance.baseProducts[indexProduct]);
            GameManager.Instance.uIControl.obj.SetActive(true);
            GameManager.Instance.uIControl.gameplayObj.SetActive(true);
            GameManager.Instance.choseProductControl.Close();
            GameManager.Instance.LogEventPlant(d.idProduct);
            GameManager.Instance.LogEventTop(0, 3);
        }
        );
    }

    /// <summary>
    /// Fills GameManager's shared stats panel for this card. A null d shows the panel in its
    /// coming-soon state. Otherwise the button frame is shown and the panel gets the product's
    /// class, name and base profit.
    /// </summary>
    public void showStatus()
	{
        if (d != null)
        {
            GameManager.Instance.khungbt.SetActive(true);
            GameManager.Instance.khungcomingsoon.SetActive(false);
            GameManager.Instance.panelStastPlant.SetActive(true);

            // Owned products are shown with the shared item card. Level 0 shows only the default
            // ground sprite in khungava.
            if (d.index > 0)
            {
                GameManager.Instance.item.gameObject.SetActive(true);
                GameManager.Instance.khungava.SetActive(false);
                // Uses the one-argument Init, so the preview card reflects the stored level and
                // tile flags rather than a fixed level.
                GameManager.Instance.item.Init(GameManager.Instance.GetDataZigg(d.idProduct));
            }
            else
            {
                GameManager.Instance.item.gameObject.SetActive(false);
                GameManager.Instance.khungava.SetActive(true);
                GameManager.Instance.avaPlants.sprite = GameManager.Instance.GetBaseProduct(d.idProduct).defaultGroundSpr;
            }

            // The class number is indexGround plus one, so ground 0 displays as "1".
            GameManager.Instance.txtnameClass.text = (GameManager.Instance.GetBaseProduct(d.idProduct).indexGround+1).ToString();
            GameManager.Instance.txtnamePlant.text = GameManager.Instance.GetBaseProduct(d.idProduct).nameProduct;
            // Only the first entry of baseProfit is shown.
            GameManager.Instance.txtBaseProfit.text = GameManager.Instance.GetBaseProduct(d.idProduct).baseProfit[0].ToString();
        }
		else if (d == null)
		{
            // With no product the panel opens with khungbt hidden and khungcomingsoon shown. The
            // text fields keep their previous values.
            GameManager.Instance.panelStastPlant.SetActive(true);
            GameManager.Instance.khungbt.SetActive(false);
            GameManager.Instance.khungcomingsoon.SetActive(true);
        }


    }

}
