/*
 * Drives one inventory slot button for an owner card. SetOwner stores the owner and shows the item
 * in this slot of its inventory. SetConsume shows either the locked image with the unlock price,
 * or the item's sprite and count. A tap on a locked slot opens the unlock dialog if the stage has
 * enough gold; a tap on a filled slot uses the item and spends a turn. FixedUpdate keeps the
 * button's interactable state in step with the owner and the slot.
 */
using UnityEngine;
using UnityEngine.UI;

class InventorySlotPanel : MonoBehaviour
{
    /// <summary>
    /// Inventory slot number this panel shows; it stays -1 until set on the object, and every
    /// inventory call passes it.
    /// </summary>
    public int Index = -1;
    public bool UnlockByGold = false;
    public Sprite LockedImage;

    private Button m_button;
    private Image m_buttonImage;
    private Text m_slotText;
    private Scaler m_scaler;
    private ICard m_owner;
    private IConsume m_consume;
    private MainDialog m_mainDialog;

    private void Awake()
    {
        m_button = GameObjectUtil.FindComponentInChildren<Button>(this, "Button");
        m_button.onClick.AddListener(OnButtonClick);
        m_buttonImage = m_button.GetComponent<Image>();
        m_slotText = m_buttonImage.GetComponentInChildren<Text>();
        m_scaler = GetComponent<Scaler>();

        m_mainDialog = UIUtil.FindDialog<MainDialog>();
    }

    public void SetOwner(ICard owner)
    {
        m_owner = owner;
        IConsume consume = owner.Inventory.GetSlot(Index);
        SetConsume(consume);
    }

    public void SetConsume(IConsume consume)
    {
        // A locked slot shows its price and returns before m_consume is touched, so the stored
        // item stays as it was.
        if (m_owner.Inventory.IsLocked(Index))
        {
            SetSprite(LockedImage);
            SetColor(Color.white);
            SetText(string.Format("{0}G", GVar.Game.InventoryUnlockGold));
            return;
        }

        bool hadConsume = m_consume != null;
        m_consume = consume;
        bool hasSlot = m_consume != null;
        Sprite sprite = hasSlot ? m_consume.Data.Sprite : TextureUtil.emptySprite;
        // A clear colour hides the image of an empty slot.
        Color color = hasSlot ? Color.white : Color.clear;
        string text = hasSlot ? string.Format("{0}", m_consume.Number) : string.Empty;
        SetSprite(sprite);
        SetColor(color);
        SetText(text);

        // The scale plays only when an empty slot gets an item; swapping one item for another does
        // not replay it.
        bool updateScale = (!hadConsume && hasSlot);
        if (updateScale)
        {
            m_scaler.StartUpdate();
        }
    }

    public void SetSprite(Sprite sprite)
    {
        m_buttonImage.sprite = sprite;
    }

    public void SetColor(Color color)
    {
        m_buttonImage.color = color;
    }

    public void SetText(string text)
    {
        m_slotText.text = text;
    }

    private void OnButtonClick()
    {
        if(m_owner.Inventory.IsLocked(Index))
        {
            // Too little gold only plays the miss sound and shows the unlock-price message; no
            // gold is taken here.
            if(m_owner.Stage.Props.Gold < GVar.Game.InventoryUnlockGold)
            {
                GVar.Sound.PlayMiss();
                string message = string.Format(GVar.Data.Texts.Find("inventory_unlock_gold"), GVar.Game.InventoryUnlockGold);
                m_owner.Stage.SystemMessage.Show(message);
            }
            else
            {
                GVar.Sound.PlayClick(false);
                m_mainDialog.SetUnlockInventory(m_owner, Index);
                m_mainDialog.Show();
            }
        }
        else if (m_consume != null)
        {
            // A successful use counts as a turn through AddTurn, which may end the game; a failed
            // use only plays the miss sound.
            if (m_owner.Inventory.Use(Index))
            {
                m_owner.Stage.AddTurn();
            }
            else
            {
                GVar.Sound.PlayMiss();
            }
        }
    }

    void FixedUpdate()
    {
        bool hasOwnerAlive = m_owner != null && m_owner.IsAlive();
        // A locked slot stays clickable while the owner lives, so the price message or unlock
        // dialog can appear; an unlocked slot also needs an item.
        if(m_owner != null && m_owner.Inventory.IsLocked(Index))
        {
            m_button.interactable = hasOwnerAlive;
        }
        else
        {
            bool hasSlot = m_consume != null;
            m_button.interactable = hasOwnerAlive && hasSlot;
        }
    }
}
