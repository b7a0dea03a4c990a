/*
 * Tests for the shop, where character and map buttons read PlayerPrefs on their first frame to
 * choose a locked, owned or selected look, and selecting one spends coins or switches the
 * selection. Every button shares a single SelectionManager, which tracks the selected button and
 * holds the colours and sprite used to grey out the old choice. The helpers build fully wired
 * buttons so that each test only sets prefs, creates buttons, runs one frame and then calls the
 * selection methods.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these sprites and the manager are fresh every
    /// time and are compared by reference.
    /// </summary>
    readonly Sprite selected = new Sprite();
    readonly Sprite notSelected = new Sprite();
    readonly SelectionManager manager;

    public ShopTests()
    {
        manager = Make<SelectionManager>();
        manager.notSelected = notSelected;
        manager.strNotSelected = "Select";
        manager.normalGray = new Color(0.5f, 0.5f, 0.5f);
        manager.shadow = new Color(0, 0, 0, 0.2f);
    }

    /// <summary>
    /// Builds a character button under a parent named "Player" plus its id, with both id fields set
    /// to the same id and the lock shown. The coins message and the rate-us message start hidden,
    /// so the tests can tell which prompt a selection opens.
    /// </summary>
    PlayerSelectionButton Character(int id, int price = 200, bool epic = false, bool special = false)
    {
        PlayerSelectionButton button = Make<PlayerSelectionButton>("Button");
        button.transform.parent = new GameObject("Player" + id).transform;
        button.thisPlayerID = button.thisPlayerID2 = id;
        button.price = price;
        button.epicCharacter = epic;
        button.specialCharacter = special;
        button.gameObject.AddComponent<Image>();
        button.textComp = button.gameObject.AddComponent<Text>();
        button.priceText = Make<Text>();
        button.strSel = "In use";
        button.strNotSel = "Select";
        button.Selected = selected;
        button.notSelected = notSelected;
        button.selManager = manager;
        button.lockButton = new GameObject("Lock");
        button.moreCoinsMessage = new GameObject("MoreCoins");
        button.moreCoinsMessage.SetActive(false);
        button.rateUs = new GameObject("RateUs");
        button.rateUs.SetActive(false);
        return button;
    }

    /// <summary>
    /// Builds a map button whose price is stored in mapValue. The need-more message starts hidden,
    /// so only a failed purchase turns it on.
    /// </summary>
    MapSelectionButton Map(int id, int price)
    {
        MapSelectionButton button = Make<MapSelectionButton>("Map" + id);
        button.mapID = id;
        button.mapValue = price;
        button.priceText = Make<Text>();
        button.selManager = manager;
        button.isSelectedMapImage = Make<Image>().gameObject;
        button.shadowImage = Make<Image>().gameObject;
        button.lockImage = new GameObject("Lock");
        button.transparentImage = new GameObject("Transparent");
        button.youNeedMoreMessage = new GameObject("NeedMore");
        button.youNeedMoreMessage.SetActive(false);
        return button;
    }

    [Fact]
    public void CharacterButtonsStartLockedOwnedOrSelected()
    {
        // A value of n under "characterN" marks character n as owned, and this also unlocks the
        // special button with id 7.
        PlayerPrefs.SetInt("character2", 2);
        PlayerPrefs.SetInt("character7", 7);
        PlayerSelectionButton inUse = Character(0), locked = Character(1), owned = Character(2);
        SpecialCharacterButton special = Make<SpecialCharacterButton>();
        special.thisPlayerID = 7;
        special.lockButton = new GameObject("Lock");
        // Buttons set their first state in that frame. With no "player" key set, character 0 is
        // the one in use.
        Host.Frame(0.02f);
        Assert.Same(inUse.gameObject, manager.selectedButton);
        Assert.Same(selected, inUse.GetComponent<Image>().sprite);
        Assert.True(locked.lockButton.activeSelf);
        Assert.Same(notSelected, locked.GetComponent<Image>().sprite);
        Assert.Equal("200", locked.priceText.text);
        Assert.False(owned.lockButton.activeSelf);
        Assert.False(special.lockButton.activeSelf);
    }

    [Fact]
    public void BuyingACharacterTakesItsPriceOnce()
    {
        PlayerPrefs.SetInt("coins", 500);
        PlayerSelectionButton first = Character(0), bought = Character(3);
        Host.Frame(0.02f);
        // 500 − 200 leaves 300, and the purchase writes the ownership key, player_check2, player
        // and SelectedCharType 0.
        bought.SelectionMade();
        Assert.Equal(300, PlayerPrefs.GetInt("coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("character3"));
        Assert.Equal(3, PlayerPrefs.GetInt("player_check2"));
        Assert.Equal(3, PlayerPrefs.GetInt("player"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCharType"));
        Assert.Equal("In use", bought.textComp.text);
        Assert.False(bought.lockButton.activeSelf);
        // The button that was selected before goes back to the not-selected sprite and text.
        Assert.Same(notSelected, first.GetComponent<Image>().sprite);
        Assert.Equal("Select", first.textComp.text);

        // Switching back and forth between owned characters costs nothing, so the coins stay at
        // 300.
        first.SelectionMade();
        Assert.Equal(0, PlayerPrefs.GetInt("player"));
        bought.SelectionMade();
        Assert.Equal(3, PlayerPrefs.GetInt("player"));
        Assert.Equal(300, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void NoPurchaseWithoutCoinsForASpecialOneOrForTheOneInUse()
    {
        PlayerPrefs.SetInt("coins", 100);
        PlayerPrefs.SetInt("player", 5);
        // Character 3 costs 200 against 100 coins, character 4 is special, and character 5 is
        // already in use.
        PlayerSelectionButton costly = Character(3), special = Character(4, 0, false, true), inUse = Character(5);
        Host.Frame(0.02f);
        costly.SelectionMade();
        Assert.True(costly.moreCoinsMessage.activeSelf);
        special.SelectionMade();
        Assert.True(special.rateUs.activeSelf);
        inUse.SelectionMade();
        // Selecting the character already in use shows no prompt at all.
        Assert.False(inUse.moreCoinsMessage.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("player"));
    }

    [Fact]
    public void AfterACardDrawTheSpecialButtonIsInUseNotTheNormalOne()
    {
        CardDraw().FlipCard();
        int card = PlayerPrefs.GetInt("player");
        // Both buttons share the drawn id and differ only in the epic flag, which decides which
        // one is shown in use.
        PlayerSelectionButton normal = Character(card), epic = Character(card, 0, true);
        Host.Frame(0.02f);
        Assert.Same(notSelected, normal.GetComponent<Image>().sprite);
        Assert.Same(selected, epic.GetComponent<Image>().sprite);
    }

    [Fact]
    public void RatingAfterACardDrawSelectsSevenOfTheNormalKind()
    {
        CardDraw().FlipCard();
        UIactions rate = Make<UIactions>();
        rate.rateUsMessage = new GameObject("Thanks");
        rate.RateGame();
        // Rating the game after a draw makes special character 7 the one in use, and the level
        // shows its normal model and not the epic one.
        PlayerSelectionButton seven = Character(7, 0, false, true);
        Level level = new Level();
        Host.Frame(0.02f);
        Assert.Same(selected, seven.GetComponent<Image>().sprite);
        Assert.True(level.normalCharacter.activeSelf);
        Assert.False(level.epicCharacter.activeSelf);
    }

    [Fact]
    public void MapButtonsStartWithPriceLockAndSelection()
    {
        // A value of 1 under "map1" marks map 1 as owned, and map 0 is selected by default.
        PlayerPrefs.SetInt("map1", 1);
        MapSelectionButton chosen = Map(0, 0), owned = Map(1, 100), locked = Map(2, 300);
        Host.Frame(0.02f);
        Assert.False(owned.lockImage.activeSelf);
        Assert.Equal("300", locked.priceText.text);
        Assert.True(locked.lockImage.activeSelf);
        Assert.Same(chosen.gameObject, manager.selectedButton);
        // The selected map's marker is tinted with this fixed colour.
        Assert.Equal(new Color32(0, 129, 219, 255), chosen.isSelectedMapImage.GetComponent<Image>().color);
    }

    [Fact]
    public void BuyingAMapTakesItsPriceOnceAndGreysThePrevious()
    {
        PlayerPrefs.SetInt("coins", 500);
        MapSelectionButton first = Map(0, 0), bought = Map(2, 300);
        Host.Frame(0.02f);
        // 500 − 300 leaves 200, and the purchase writes map2 and selectedMap.
        bought.SelectMap();
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("map2"));
        Assert.Equal(2, PlayerPrefs.GetInt("selectedMap"));
        Assert.False(bought.lockImage.activeSelf);
        // The old map's marker and shadow take the manager's grey and shadow colours.
        Assert.Equal(manager.normalGray, first.isSelectedMapImage.GetComponent<Image>().color);
        Assert.Equal(manager.shadow, first.shadowImage.GetComponent<Image>().color);

        // Switching between owned maps costs nothing, so the coins stay at 200.
        first.SelectMap();
        Assert.Equal(0, PlayerPrefs.GetInt("selectedMap"));
        bought.SelectMap();
        Assert.Equal(2, PlayerPrefs.GetInt("selectedMap"));
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void MapWithoutEnoughCoinsAsksForMore()
    {
        PlayerPrefs.SetInt("coins", 100);
        Map(0, 0);
        MapSelectionButton costly = Map(2, 300);
        Host.Frame(0.02f);
        // Without enough coins the need-more message is shown, and neither the coins nor the
        // selected map change.
        costly.SelectMap();
        Assert.True(costly.youNeedMoreMessage.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("selectedMap"));
    }

    [Fact]
    public void DraggingScrollsThePackWithinItsLimit()
    {
        SelectionDrag drag = Make<SelectionDrag>();
        drag.dragCharacterPack = new GameObject("Pack");
        drag.dragMult = 0.1f;
        drag.lowerLimit = 5;
        // The press at y 100 sets the anchor, and dragging to 140 moves the pack 40 × 0.1 = 4.
        Input.mousePosition = new Vector3(0, 100, 0);
        drag.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(0, 140, 0);
        drag.gameObject.SendMessage("OnMouseDrag");
        AssertNear(new Vector3(0, 4, 0), drag.dragCharacterPack.transform.position);
        // Two more 40-pixel drags leave the pack at 8 rather than 12.
        Input.mousePosition = new Vector3(0, 180, 0);
        drag.gameObject.SendMessage("OnMouseDrag");
        Input.mousePosition = new Vector3(0, 220, 0);
        drag.gameObject.SendMessage("OnMouseDrag");
        AssertNear(new Vector3(0, 8, 0), drag.dragCharacterPack.transform.position);
    }
}
