/*
 * Runs a crafting-style shop menu for a merchant. Every frame it shows the player's three
 * gunpowder stacks, grays out the ingredient icons the player cannot afford, and fills a preview
 * and tooltip for the selected recipe. While the menu is open it also handles keys to scroll, buy
 * and close. The menu opens on "a" when the paired Merchant sibling reports the player inside its
 * trigger, and player movement stays off until "s" closes it. A purchase spends gunpowder through
 * Inventory.UseItem and adds a batch of one weapon through AddItem, while Merchant reads
 * getShowMenuMerchant to fade its prompt.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
public class MenuMerchant : MonoBehaviour
{

    /// <summary>
    /// Found in Start as the next sibling after this object; its isPlayerInMerchant gates opening
    /// the menu.
    /// </summary>
    private Merchant _merchant;
    /// <summary>
    /// True while the menu is open; it picks the show or hide branch in Update and is read by
    /// Merchant through getShowMenuMerchant.
    /// </summary>
    private bool _showMenuMerchant;
    /// <summary>
    /// These are captured in Start so they can be restored after Update swaps them: the background
    /// is nulled while hidden, and panels and the buy button switch to highlight sprites.
    /// </summary>
    private Sprite _startSprite;
    private Sprite _startSpritePanel;
    private Sprite _startButton;
    private GameObject _buttonA;
    private GameObject _buttonS;
    /// <summary>
    /// Number of children under Panels, counted once in Start; scrolling down stops at index
    /// _countChilds - 1.
    /// </summary>
    private int _countChilds;
    /// <summary>
    /// Index of the selected panel, from 0; both switches in Update use it to pick the recipe.
    /// </summary>
    private int _posPanel;
    /// <summary>
    /// Panel selected before the last up or down move, and Update resets its sprite every frame. It
    /// starts at 1, so until the first move panel 1 is kept at its default sprite.
    /// </summary>
    private int _beforePanel = 1;
    /// <summary>
    /// Makes the panels past the visible window get deactivated only the first time the menu opens.
    /// </summary>
    private bool _firstTime = true;
    /// <summary>
    /// Size of the visible window of panels; panels beyond it are scrolled in one at a time.
    /// </summary>
    private int _cantPanels = 5;
    /// <summary>
    /// Set while the "a" press that opened the menu is still held, so the same press cannot also
    /// buy; cleared when "a" is released.
    /// </summary>
    private bool _buttonMenu;
    private Inventory _inventory;
    private ItemManager _itemManager;
    private TextMesh _amountItem1;
    private TextMesh _amountItem2;
    private TextMesh _amountItem3;
    private TextMesh _amountItem4;
    private TextMesh _amountItem5;
    private GameObject _panels;
    public Sprite panelImageSelect;
    public Sprite panelImageBuy;
    public Sprite buttonSelect;
    /// <summary>
    /// Row of the selection inside the visible window, 0 to _cantPanels - 1 between moves. Reaching
    /// _cantPanels or -1 during a move triggers a scroll and is then clamped back.
    /// </summary>
    private int _panelShow;
    /// <summary>
    /// True from a successful purchase until "a" is released; the end of Update uses it to pick the
    /// bought panel sprite and the pressed button sprite.
    /// </summary>
    private bool _isBuy;
    private bool _pressA;
    private GameObject _current;
    public Sprite misilLong;
    public Sprite misilStake;
    public Sprite grenade;
    public Sprite volcano;
    public Sprite c4;
    private Sprite _startItem1;
    private Sprite _startItem2;
    private Sprite _startItem3;
    private Color _startColor;
    /// <summary>
    /// Half-transparent black tint for ingredient icons the player has too few of.
    /// </summary>
    private Color _grayItem = new Color(0,0,0,0.5f);
    /// <summary>
    /// The three gunpowder ids used as recipe ingredients; their counts fill the first three
    /// inventory slot texts.
    /// </summary>
    private int _item1 = ItemManager.GUNPOWDER_BLACK;
    private int _item2 = ItemManager.GUNPOWDER_GREEN;
    private int _item3 = ItemManager.GUNPOWDER_YELLOW;
    private AudioSource _audioSource;
    public AudioClip selectChild;
    public AudioClip buyItem;
    public AudioClip noBuyItem;
    private Player _player;
    private GameObject _tooltip;

	// Use this for initialization
    void Awake () {
        _audioSource = this.gameObject.GetComponent<AudioSource>();
    }

	void Start ()
	{
        _player = GameController.instance.player;
	    _inventory = GameObject.Find("Inventory").GetComponent<Inventory>();
        _itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        // Relies on sibling order: the Merchant must be the next child of the same parent,
        // matching Merchant's lookup of this menu as its previous sibling.
        _merchant = transform.parent.GetChild(transform.GetSiblingIndex()+1).GetComponent<Merchant>();
        _startSprite = this.gameObject.GetComponent<SpriteRenderer>().sprite;
        _panels = transform.FindChild("Panels").gameObject;
        _tooltip = transform.FindChild("Tooltip").gameObject;
        _startSpritePanel = _panels.transform.FindChild("Panel1").gameObject.GetComponent<SpriteRenderer>().sprite;
	    _buttonA = transform.FindChild("ABuy").gameObject;
	    _startButton = _buttonA.GetComponent<SpriteRenderer>().sprite;
        // Only counts the panels; the loop variable is not used.
        foreach (Transform panel in _panels.transform)
        {
            _countChilds += 1;
        }
	    // Paths are resolved below this object, and a missing child makes FindChild return null,
	    // so the GetComponent call throws.
	    _amountItem1 = transform.FindChild("InventorySlot/Item1/Text").GetComponent<TextMesh>();
        _amountItem2 = transform.FindChild("InventorySlot/Item2/Text").GetComponent<TextMesh>();
        _amountItem3 = transform.FindChild("InventorySlot/Item3/Text").GetComponent<TextMesh>();
        _amountItem4 = transform.FindChild("InventorySlot/Item4/Text").GetComponent<TextMesh>();
        _amountItem5 = transform.FindChild("InventorySlot/Item5/Text").GetComponent<TextMesh>();
        _current = transform.FindChild("Current").gameObject;
	    _startItem1 = _panels.transform.FindChild("Panel1/Item1").gameObject.GetComponent<SpriteRenderer>().sprite;
        _startItem2 = _panels.transform.FindChild("Panel2/Item2").gameObject.GetComponent<SpriteRenderer>().sprite;
        _startItem3 = _panels.transform.FindChild("Panel3/Item2").gameObject.GetComponent<SpriteRenderer>().sprite;
        // _startColor is the tint Update restores to icons the player can afford.
        _startColor = _panels.transform.FindChild("Panel1/Item1").gameObject.GetComponent<SpriteRenderer>().color;
	}

    /// <summary>
    /// Merchant polls this from its trigger callbacks to decide whether to fade its prompt out.
    /// </summary>
    public bool getShowMenuMerchant()
    {
        return _showMenuMerchant;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    #region items

		// This runs every frame whether or not the menu is open. Each tint threshold equals what
		// the matching purchase case consumes, so the Panel1 to Panel5 icons follow recipes 0 to
		// 4. For example, a black gunpowder stack of 4 grays Panel1's icon, which needs 5, but not
		// Panel2's or Panel5's, which need 3, or Panel3's, which needs 4.
		if (_inventory.InventoryContains(_item1)) {
			_amountItem1.text = _inventory.GetItem (_item1).getStack ().ToString ();

			if (_inventory.GetItem(_item1).getStack() < 5) {
				 _panels.transform.FindChild ("Panel1/Item1").GetComponent<SpriteRenderer> ().material.color = _grayItem;
			} else {
				_panels.transform.FindChild ("Panel1/Item1").GetComponent<SpriteRenderer> ().material.color = _startColor;
			}
            if (_inventory.GetItem(_item1).getStack() < 3)
            {
                _panels.transform.FindChild("Panel2/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
                _panels.transform.FindChild("Panel5/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel2/Item1").GetComponent<SpriteRenderer>().material.color = _startColor;
                _panels.transform.FindChild("Panel5/Item1").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
            if (_inventory.GetItem(_item1).getStack() < 4)
            {
                _panels.transform.FindChild("Panel3/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel3/Item1").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
        } else {
			// With no stack the count shows "0" and every icon that uses this gunpowder is grayed.
			_amountItem1.text = "0";
            _panels.transform.FindChild("Panel1/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel2/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel3/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel5/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
		}
		
		// Green gunpowder feeds Panel2, which needs 2, and Panel4, which needs 1.
		if (_inventory.InventoryContains(_item2)) {
			_amountItem2.text = _inventory.GetItem (_item2).getStack ().ToString ();
		    if (_inventory.GetItem(_item2).getStack() < 2)
		    {
                _panels.transform.FindChild("Panel2/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
		    }
		    else
		    {
                _panels.transform.FindChild("Panel2/Item2").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
            if (_inventory.GetItem(_item2).getStack() < 1)
            {
                _panels.transform.FindChild("Panel4/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel4/Item1").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
        } else {
			_amountItem2.text = "0";
            _panels.transform.FindChild("Panel2/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel4/Item1").GetComponent<SpriteRenderer>().material.color = _grayItem;
		}
		// Yellow gunpowder feeds Panel3, which needs 1, Panel4, which needs 4, and Panel5, which
		// needs 2.
		if (_inventory.InventoryContains(_item3)) {
			_amountItem3.text = _inventory.GetItem (_item3).getStack ().ToString ();
		    if (_inventory.GetItem(_item3).getStack() < 4)
		    {
                _panels.transform.FindChild("Panel4/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel4/Item2").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
            if (_inventory.GetItem(_item3).getStack() < 2)
            {
                _panels.transform.FindChild("Panel5/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel5/Item2").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
            if (_inventory.GetItem(_item3).getStack() < 1)
            {
                _panels.transform.FindChild("Panel3/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            }
            else
            {
                _panels.transform.FindChild("Panel3/Item2").GetComponent<SpriteRenderer>().material.color = _startColor;
            }
        } else {
			_amountItem3.text = "0";
            _panels.transform.FindChild("Panel3/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel4/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
            _panels.transform.FindChild("Panel5/Item2").GetComponent<SpriteRenderer>().material.color = _grayItem;
        }
        

        #endregion
	    // Opening needs "a" pressed this frame, the player inside the merchant's trigger and the
	    // menu closed. Setting _buttonMenu here keeps this same key-down from reaching the
	    // purchase check further down this frame.
	    if (Input.GetKeyDown("a") && _merchant.isPlayerInMerchant() && !_showMenuMerchant)
	    {
            _player.activeMovement(false);
            _showMenuMerchant = true;
            _buttonMenu = true;
        }
	    if (_showMenuMerchant)
	    {
            // Restores the background and reactivates the direct children each frame the menu is
            // open, undoing what the else branch did while it was closed.
            this.gameObject.GetComponent<SpriteRenderer>().sprite = _startSprite;
	        foreach (Transform child in transform)
	        {
	            child.gameObject.SetActive(true);
	        }
	        // The loop above touches only direct children, so each panel's own active state
	        // persists between frames. On the first open, every panel from index _cantPanels
	        // onward is hidden, which leaves indices 0 to 4 visible.
	        if (_firstTime)
	        {
	            for (int i = _cantPanels; i < _countChilds; i++)
	            {
	                _panels.transform.GetChild(i).gameObject.SetActive(false);
	            }
	            _firstTime = false;
	        }
            // Scrolling down, for example with 7 panels: moving from index 4 at row 4 pushes
            // _panelShow to 5. Panel 0 is then hidden, panel 5 shown, the container raised 2.7
            // units and the row set back to 4.
            if (Input.GetKeyDown("down") && _posPanel < (_countChilds-1))
            {
                _audioSource.clip = selectChild;
                _audioSource.Play();
                _beforePanel = _posPanel;
                _posPanel++;
                if (_panelShow < _cantPanels)
                {
                    _panelShow++;
                }
                if (_panelShow == _cantPanels)
                {
                    _panels.transform.GetChild(_posPanel - _cantPanels).gameObject.SetActive(false);
                    _panels.transform.GetChild(_posPanel).gameObject.SetActive(true);
                    _panels.transform.position += new Vector3(0, 2.7f, 0);
                    _panelShow = _cantPanels - 1;
                }
            }
            // Scrolling up mirrors this: when the row drops to -1, the panel _cantPanels above the
            // new index is hidden, the new one shown, the container lowered 2.7 units and the row
            // set to 0.
            if (Input.GetKeyDown("up") && _posPanel > 0)
            {
                _audioSource.clip = selectChild;
                _audioSource.Play();
                _beforePanel = _posPanel;
                _posPanel--;
                if (_panelShow > -1)
                {
                    _panelShow--;
                }
                if (_panelShow == -1)
                {
                    _panels.transform.GetChild(_posPanel + _cantPanels).gameObject.SetActive(false);
                    _panels.transform.GetChild(_posPanel).gameObject.SetActive(true);
                    _panels.transform.position -= new Vector3(0, 2.7f, 0);
                    _panelShow = 0;
                }
            }
            // Releasing "a" lets the next press buy again after the press that opened the menu.
            if (Input.GetKeyUp("a") && _buttonMenu)
            {
                _buttonMenu = false;
            }
            // Releasing "a" also lets the panel and button fall back to their unpressed sprites at
            // the end of Update.
            if (Input.GetKeyUp("a"))
            {
                _isBuy = false;
                _pressA = false;
            }
            // Each case first checks that the ingredients are present and then the stack sizes it
            // tests. Any shortfall plays noBuyItem and leaves the inventory unchanged. A success
            // plays buyItem, sets _isBuy, then spends and adds items.
            if (Input.GetKeyDown("a") && !_buttonMenu)
	        {
	                switch (_posPanel)
	                {
	                        // Five black gunpowder buy 50 MISIL_LONG: UseItem runs five times,
	                        // then AddItem fifty times.
	                        case 0:
	                            if (_inventory.InventoryContains(_item1))
	                            {
	                                if (_inventory.GetItem(_item1).getStack() >= 5)
	                                {
	                                    _audioSource.clip = buyItem;
                                        _audioSource.Play();
                                        _isBuy = true;
	                                    _inventory.UseItem(_item1);
                                        _inventory.UseItem(_item1);
                                        _inventory.UseItem(_item1);
                                        _inventory.UseItem(_item1);
                                        _inventory.UseItem(_item1);
                                        for (int i = 0; i < 50; i++)
                                        {
                                            _inventory.AddItem(ItemManager.MISIL_LONG);
                                        }
	                                }
	                                else
	                                {
	                                    _audioSource.clip = noBuyItem;
	                                    _audioSource.Play();
	                                }
	                            }
	                            else
	                            {
	                                _audioSource.clip = noBuyItem;
	                                _audioSource.Play();
	                            }
                                break;
	                        // Three black and two green gunpowder buy 50 STAKE.
	                        case 1:
	                            if (_inventory.InventoryContains(_item1) && _inventory.InventoryContains(_item2))
	                            {
	                                if (_inventory.GetItem(_item1).getStack() >= 3 && _inventory.GetItem(_item2).getStack() >= 2)
	                                {
	                                    _audioSource.clip = buyItem;
	                                    _audioSource.Play();
	                                    _isBuy = true;
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item2);
	                                    _inventory.UseItem(_item2);
	                                    for (int i = 0; i < 50; i++)
	                                    {
	                                        _inventory.AddItem(ItemManager.STAKE);
	                                    }
	                                }
	                                else
	                                {
	                                    _audioSource.clip = noBuyItem;
                                        _audioSource.Play();
	                                }
	                            }
                                else
                                {
                                    _audioSource.clip = noBuyItem;
                                    _audioSource.Play();
                                }
	                            break;
	                        // Needs black and yellow gunpowder present and at least 4 black; it
	                        // spends 4 black and 1 yellow for 10 GRENADE.
	                        case 2:
	                            if (_inventory.InventoryContains(_item1) && _inventory.InventoryContains(_item3))
	                            {
	                                if (_inventory.GetItem(_item1).getStack() >= 4)
	                                {
	                                    _audioSource.clip = buyItem;
	                                    _audioSource.Play();
	                                    _isBuy = true;
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item3);
	                                    for (int i = 0; i < 10; i++)
	                                    {
	                                        _inventory.AddItem(ItemManager.GRENADE);
	                                    }
	                                }
	                                else
	                                {
	                                    _audioSource.clip = noBuyItem;
	                                    _audioSource.Play();
	                                }
	                            }
	                            else
	                            {
	                                _audioSource.clip = noBuyItem;
	                                _audioSource.Play();
	                            }
	                            break;
	                        // Needs green and yellow gunpowder present and at least 4 yellow; it
	                        // spends 1 green and 4 yellow for 5 VOLCANO.
	                        case 3:
	                            if (_inventory.InventoryContains(_item2) && _inventory.InventoryContains(_item3))
	                            {
	                                if (_inventory.GetItem(_item3).getStack() >= 4)
	                                {
	                                    _audioSource.clip = buyItem;
	                                    _audioSource.Play();
	                                    _inventory.UseItem(_item2);
	                                    _inventory.UseItem(_item3);
	                                    _inventory.UseItem(_item3);
	                                    _inventory.UseItem(_item3);
	                                    _inventory.UseItem(_item3);
	                                    _isBuy = true;
	                                    for (int i = 0; i < 5; i++)
	                                    {
	                                        _inventory.AddItem(ItemManager.VOLCANO);
	                                    }
	                                }
	                                else
	                                {
	                                    _audioSource.clip = noBuyItem;
	                                    _audioSource.Play();
	                                }
	                            }
	                            else
	                            {
	                                _audioSource.clip = noBuyItem;
	                                _audioSource.Play();
	                            }
	                            break;
	                        // Three black and two yellow gunpowder buy 10 C4.
	                        case 4:
	                            if (_inventory.InventoryContains(_item1) && _inventory.InventoryContains(_item3))
	                            {

	                                if (_inventory.GetItem(_item1).getStack() >= 3 && _inventory.GetItem(_item3).getStack() >= 2)
	                                {
	                                    _audioSource.clip = buyItem;
	                                    _audioSource.Play();
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item1);
	                                    _inventory.UseItem(_item3);
	                                    _inventory.UseItem(_item3);
	                                    _isBuy = true;
	                                    for (int i = 0; i < 10; i++)
	                                    {
	                                        _inventory.AddItem(ItemManager.C4);
	                                    }
	                                }
	                                else
	                                {
	                                    _audioSource.clip = noBuyItem;
	                                    _audioSource.Play();
	                                }
	                            }
	                            else
	                            {
	                                _audioSource.clip = noBuyItem;
	                                _audioSource.Play();
	                            }
                                break;
                }
	        }
            // "s" closes the menu and restores movement; the children are hidden by the else
            // branch from the next frame on.
            if (Input.GetKeyDown("s"))
            {
                _player.activeMovement(true);
                    _showMenuMerchant = false;
            }
        
	    }
        else
	    {
            // While closed, the background sprite is removed and every direct child deactivated,
            // which hides Panels, Tooltip, Current and the inventory slots together.
            this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
	    }
        // This runs every frame, even while closed. Current child 1 gets the weapon sprite, with a
        // scale suited to that sprite, and child 2 gets the owned count. Tooltip child 0 gets the
        // title and child 1 the body text. Each tooltip child is moved only along x, keeping its
        // y.
        switch (_posPanel) {
        case 0:
			_current.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = misilLong;
			_current.transform.GetChild(1).transform.localScale = new Vector2(1f,1f);
			_current.transform.GetChild(2).GetComponent<TextMesh>().text = _inventory.GetItem(ItemManager.MISIL_LONG).getStack().ToString();
            _tooltip.transform.GetChild(0).transform.localPosition = new Vector2(5.25f, _tooltip.transform.GetChild(0).transform.localPosition.y);
            _tooltip.transform.GetChild(1).transform.localPosition = new Vector2(5.7f, _tooltip.transform.GetChild(1).transform.localPosition.y);
            _tooltip.transform.GetChild(0).GetComponent<TextMesh>().text = "Green Powder Missile";
            _tooltip.transform.GetChild(1).GetComponent<TextMesh>().text = "This missile does\nmedium damage\nand has an\nirregular front\nmovement.";
            break;
        case 1:
			_current.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = misilStake;
			_current.transform.GetChild(1).transform.localScale = new Vector2(1f,1f);
			_current.transform.GetChild(2).GetComponent<TextMesh>().text = _inventory.GetItem(ItemManager.STAKE).getStack().ToString();
            _tooltip.transform.GetChild(0).transform.localPosition = new Vector2(5.25f, _tooltip.transform.GetChild(0).transform.localPosition.y);
            _tooltip.transform.GetChild(1).transform.localPosition = new Vector2(5.7f, _tooltip.transform.GetChild(1).transform.localPosition.y);
            _tooltip.transform.GetChild(0).GetComponent<TextMesh>().text = "Yellow Powder Missile";
            _tooltip.transform.GetChild(1).GetComponent<TextMesh>().text = "This missile goes\nfaster and\ndoes the\nhighest damage.";
            break;
        case 2:
			_current.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = grenade;
			// The grenade, volcano and C4 sprites are drawn scaled down, with C4 squashed
			// vertically (0.4 by 0.35).
			_current.transform.GetChild(1).transform.localScale = new Vector2(0.6f,0.6f);
			_current.transform.GetChild(2).GetComponent<TextMesh>().text = _inventory.GetItem(ItemManager.GRENADE).getStack().ToString();
            _tooltip.transform.GetChild(0).transform.localPosition = new Vector2(6.5f, _tooltip.transform.GetChild(0).transform.localPosition.y);
            _tooltip.transform.GetChild(1).transform.localPosition = new Vector2(5.2f, _tooltip.transform.GetChild(1).transform.localPosition.y);
            _tooltip.transform.GetChild(0).GetComponent<TextMesh>().text = "Grenade";
            _tooltip.transform.GetChild(1).GetComponent<TextMesh>().text = "This explosive weapon\ncan be thrown\ninto a group of\nChong Bi in\na straight way.";
            break;
        case 3:
			_current.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = volcano;
			_current.transform.GetChild(1).transform.localScale = new Vector2(0.4f,0.4f);
			_current.transform.GetChild(2).GetComponent<TextMesh>().text = _inventory.GetItem(ItemManager.VOLCANO).getStack().ToString();
            _tooltip.transform.GetChild(0).transform.localPosition = new Vector2(6.6f, _tooltip.transform.GetChild(0).transform.localPosition.y);
            _tooltip.transform.GetChild(1).transform.localPosition = new Vector2(5.45f, _tooltip.transform.GetChild(1).transform.localPosition.y);
            _tooltip.transform.GetChild(0).GetComponent<TextMesh>().text = "Volcano";
            _tooltip.transform.GetChild(1).GetComponent<TextMesh>().text = "This weapon erupts\ngunpowder in a\nshort time, like\na volcano. It's\neffective against a\nhorde of MeldaTor.";
            break;
        case 4:
			_current.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = c4;
			_current.transform.GetChild(1).transform.localScale = new Vector2(0.4f,0.35f);
			_current.transform.GetChild(2).GetComponent<TextMesh>().text = _inventory.GetItem(ItemManager.C4).getStack().ToString();
            _tooltip.transform.GetChild(0).transform.localPosition = new Vector2(5.9f, _tooltip.transform.GetChild(0).transform.localPosition.y);
            _tooltip.transform.GetChild(1).transform.localPosition = new Vector2(5.2f, _tooltip.transform.GetChild(1).transform.localPosition.y);
            _tooltip.transform.GetChild(0).GetComponent<TextMesh>().text = "Explosive Mine";
            _tooltip.transform.GetChild(1).GetComponent<TextMesh>().text = "This explosive weapon\nthrow missiles in all\ndirections, the missiles\ndoes lots of\ndamage in a\nlonger range.";
            break;
        }
        // Highlights the selected panel, using the bought panel sprite and the pressed button
        // sprite while _isBuy holds.
        if ( _isBuy )
	    {
	        _panels.transform.GetChild(_posPanel).gameObject.GetComponent<SpriteRenderer>().sprite = panelImageBuy;
            _buttonA.GetComponent<SpriteRenderer>().sprite = buttonSelect;
	    }
	    else
	    {
	        _panels.transform.GetChild(_posPanel).gameObject.GetComponent<SpriteRenderer>().sprite = panelImageSelect;
            _buttonA.GetComponent<SpriteRenderer>().sprite = _startButton;
	    }
        // This runs after the highlight so the previously selected panel reverts to its default
        // sprite. Every move leaves _beforePanel different from _posPanel, so the current
        // highlight survives.
        _panels.transform.GetChild(_beforePanel).gameObject.GetComponent<SpriteRenderer>().sprite = _startSpritePanel;
	}

}


}
