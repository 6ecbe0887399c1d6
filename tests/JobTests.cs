/*
 * Each fact drives one job of the game end to end: it builds a Game, which loads a scene with a
 * fresh prefs folder, then calls the same handlers the scene's buttons and toggles would call,
 * advances the clock with Wait, and asserts on component fields and shown texts. Because Game's
 * Dispose asserts that Player.errors is empty, every using declaration also fails the test on any
 * logged error or exception, even one raised during a long Wait. Restart quits, which saves
 * PlayerPrefs, and opens a new Game on the same prefs folder, so state read after it shows what a
 * save keeps. Managers are reached through static singletons and the stubs' static Input, Time and
 * Player state, which is why the assembly turns test parallelization off.
 */
using System.Linq;
using ExitGames.Client.Photon.Chat;
using GoogleMobileAds.Api;
using Spine.Unity.Examples;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of jobs.md, through the scene the start builds and the handlers
/// the scene's buttons call.</summary>
public class JobTests
{
    [Fact]
    public void Job01_NewSaveAsksForAName_AndARestartResumesTheSave()
    {
        using var g = new Game();
        Assert.True(g.Get<SaveLoad>().setUserNamePopup.activeSelf);
        // Rich sets the name "tester" and funds the gold and dia that the purchases below spend.
        g.Rich();
        var characters = g.Get<CharacterManager>();
        // Worker 1 joins worker 0; the allocation popup for machine 0 then picks worker 1, which
        // after the restart is the worker found on machine 0.
        characters.BuyCharacter(1);
        characters.OpenAllocationPopup(0);
        characters.allocateCharacterMenuList[1].Click();
        g.Get<MaterialManager>().materialMachine[2].UpgradeLv();
        // Sets seven of material 1201 directly, without making it.
        g.Get<MaterialManager>().SetMaterialCount(1201, 7);
        g.Get<SalesManager>().UpgradeLv(3);
        g.Get<ClothManager>().GetCloth(4);
        string[] paths = { "GameManager.goldText", "GameManager.diaText", "Main.userLvTx", "MaterialManager.materialMenuList[11].materialCountTx" };
        // Show resolves each dotted path to a component's text, so before holds the four strings
        // as displayed before quitting.
        var before = paths.Select(g.Show).ToArray();

        // r shares g's prefs folder; declared later, r is disposed first and deletes the folder,
        // so g's Dispose only checks the errors.
        using var r = g.Restart();
        Assert.False(r.Get<SaveLoad>().setUserNamePopup.activeSelf);
        Assert.Equal(before, paths.Select(r.Show).ToArray());
        Assert.Equal(1, r.Get<MaterialManager>().materialMachine[2].lv);
        Assert.Equal(1, r.Get<SalesManager>().interiorObj[3].lv);
        Assert.Equal(4, r.Get<ClothManager>().inventoryClothItemArr[0].clothCode);
        // Worker 0 is there from the start, as Job04 relies on, and worker 1 was bought above.
        Assert.Equal(new[] { 0, 1 }, r.Get<CharacterManager>().characterCodeList);
        Assert.Equal(1, r.Get<MaterialManager>().materialMachine[0].characterItem.characterCode);
    }

    [Fact]
    public void Job02_NameIsShownAndChatConnects_BadNamesOpenTheErrorPopup()
    {
        using var g = new Game();
        var saveLoad = g.Get<SaveLoad>();
        Assert.False(saveLoad.noticeErrorPopup.activeSelf);
        // Both an empty name and a nine-character one get the 8-character limit message; the other
        // three each get their own message, for a filtered word, a space, and a name that is not
        // accepted.
        var refused = new[] { ("", "8글자 이하로 정해주세요."), ("아홉글자아홉글자아", "8글자 이하로 정해주세요."), ("개새끼", "이름에 비속어가 포함되어있습니다."), ("a b", "이름에 특수문자가 포함되어있습니다."), ("곰이", "다른 닉네임을 선택해주세요.") };
        foreach (var (name, error) in refused)
        {
            saveLoad.inputUserName.text = name;
            saveLoad.SetUserName();
            Assert.Equal(error, saveLoad.errorText.text);
            Assert.True(saveLoad.noticeErrorPopup.activeSelf);
            Assert.True(saveLoad.setUserNamePopup.activeSelf);
        }
        saveLoad.inputUserName.text = "하늘";
        saveLoad.SetUserName();
        // The tenth of a second lets the accepted name close the popup and the chat client reach
        // the front end.
        g.Wait(0.1f);
        Assert.False(saveLoad.setUserNamePopup.activeSelf);
        Assert.Equal("하늘", g.Get<Main>().userNameTx.text);
        Assert.Equal(ChatState.ConnectedToFrontEnd, g.Get<ChatManager>().chatClient.State);
    }

    [Fact]
    public void Job03_ExpMovesTheSliderAndCarriesOverSeveralLevels()
    {
        using var g = new Game();
        var main = g.Get<Main>();
        Assert.False(main.congratulateUserLvUpPopup.activeSelf);
        // 60 finishes level 1 and 120 level 2, so 190 leaves 10 into level 3, whose need of 240
        // gives 10/240 and a slider at about 0.0417.
        main.GetUserExp(60 + 120 + 10);
        Assert.True(main.congratulateUserLvUpPopup.activeSelf);
        Assert.Equal(3, main.UserLv);
        Assert.Equal("10/240", main.userExpTx.text);
        Assert.Equal(10f / 240, main.userExpSlider.value, 4);
        // Two levels were gained at once, yet the popup names only the last step.
        Assert.Equal("레벨업!\n축하합니다!\nLv.2 -> Lv.3", main.congratulateUserLvUpTx.text);
        // Past the last level the exp is kept and the level stays at 100.
        main.GetUserExp(main.expArr.Sum());
        // Summing expArr gives more than the remaining needs from level 3, so without the cap the
        // level would pass the end.
        Assert.Equal(100, main.UserLv);
    }

    [Fact]
    public void Job04_AMachineMakesMaterialsWithTheFirstWaitingWorker()
    {
        using var g = new Game();
        var materials = g.Get<MaterialManager>();
        // 1000 gold is exactly the price of machine 2's first level, as Job05 shows by going from
        // 1500 to 500.
        GameManager.gameManager.GetGold(1000);
        materials.materialMachine[2].UpgradeLv();
        // The game starts with one worker, so taking the first waiting one empties the waiting
        // list.
        materials.materialMachine[2].ClickCharacter();
        Assert.Empty(materials.characterWaitingList);
        Assert.Equal("14s", materials.materialMachine[2].makingTimeTx.text);
        // Waiting 16 seconds passes the 14 shown, so one material is made and the worker's 3 exp
        // is paid to it and to the player.
        g.Wait(16);
        Assert.Equal("1", materials.materialMenuList[10].materialCountTx.text);
        Assert.Equal("exp +3", materials.materialMachine[2].expTx.text);
        Assert.Equal("83/480", g.Get<Main>().userExpTx.text);
        Assert.Equal(3, g.Get<CharacterManager>().characterInfo[0].exp);
        // Finished, the worker goes back to waiting and the machine is left without one.
        Assert.Single(materials.characterWaitingList);
        Assert.Null(materials.materialMachine[2].characterItem);
    }

    [Fact]
    public void Job05_BuyingAMachineSpendsGoldAndShowsIt()
    {
        using var g = new Game();
        var saveLoad = g.Get<SaveLoad>();
        var materials = g.Get<MaterialManager>();
        saveLoad.upgradeToggle.isOn = true;
        saveLoad.UpgradeToggle();
        // The popup opens with 0 gold, so machine 2's buy button is off.
        Assert.True(saveLoad.UpgradePopupObj.activeSelf);
        Assert.False(materials.buyMachineBt[2].interactable);
        GameManager.gameManager.GetGold(1500);
        // Button states are set when the toggle handler runs, so it is called again after the gold
        // arrives.
        saveLoad.UpgradeToggle();
        Assert.True(materials.buyMachineBt[2].interactable);
        materials.materialMachine[2].UpgradeLv();
        Assert.Equal(1, materials.materialMachine[2].lv);
        Assert.True(materials.materialMachine[2].gameObject.activeSelf);
        // 1500 less the 1000 price leaves 500.
        Assert.Equal("500", GameManager.gameManager.goldText.text);
        Assert.Equal("Lv.1", materials.machineLvTx[2].text);
    }

    [Fact]
    public void Job06_SellingMaterialsLowersTheStockAndPays()
    {
        using var g = new Game();
        var materials = g.Get<MaterialManager>();
        // Seven of material 1101, which menu slot 6 shows and names at step 2.
        materials.SetMaterialCount(1101, 7);
        materials.inventoryMenuToggle.isOn = true;
        materials.OpenInventoryPopup();
        materials.materialMenuList[6].ClickMaterial();
        Assert.Equal("이름 : 천2 (2단계)", materials.materialNameTx.text);
        materials.OpenSellItemPopup();
        // Two SellItemCount(0) calls make the count x2.
        materials.SellItemCount(0);
        materials.SellItemCount(0);
        Assert.Equal("x2", materials.sellItemCountTx.text);
        // With 7 in stock, half the slider is 3.5 and SellSlider shows x3.
        materials.sellItemSlider.value = 0.5f;
        materials.SellSlider();
        Assert.Equal("x3", materials.sellItemCountTx.text);
        materials.SellItem();
        // Selling 3 of 7 leaves 4, and the 12 gold from an empty purse is 4 a unit.
        Assert.Equal("4", materials.materialMenuList[6].materialCountTx.text);
        Assert.Equal("12", GameManager.gameManager.goldText.text);
    }

    [Fact]
    public void Job07_BuyingADesignNeedsItsLevelAndTheGold()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        cloth.makingToggle.isOn = true;
        cloth.MakingToggle();
        // With no gold the design stays at level 0.
        cloth.clothMenuList[0].BuyClothDesign();
        Assert.Equal(0, cloth.clothItemInfo[0].lv);
        GameManager.gameManager.GetGold(5000);
        // Design 3 stays unbought even with 5000 gold, because of the level it needs.
        cloth.clothMenuList[3].BuyClothDesign();
        Assert.Equal(0, cloth.clothItemInfo[3].lv);
        cloth.clothMenuList[0].BuyClothDesign();
        Assert.Equal(1, cloth.clothItemInfo[0].lv);
        // 5000 less the design's 500 is 4500, which ChangeNumber shows as 4.5A, as 2300 is 2.3A in
        // Job21.
        Assert.Equal("4.5A", GameManager.gameManager.goldText.text);
        // Buying the design also gave 50 of level 1's 60 exp.
        Assert.Equal("50/60", g.Get<Main>().userExpTx.text);
        using var r = g.Restart();
        Assert.Equal(1, r.Get<ClothManager>().clothItemInfo[0].lv);
    }

    [Fact]
    public void Job08_MakingAClothTakesMaterialsAndAWorker()
    {
        using var g = new Game().Rich();
        var cloth = g.Get<ClothManager>();
        var materials = g.Get<MaterialManager>();
        cloth.clothMenuList[0].BuyClothDesign();
        cloth.makingToggle.isOn = true;
        cloth.MakingToggle();
        // Slot 0 gets its worker, but with no materials the make button stays off.
        cloth.ClickMakingCharacter(0);
        Assert.False(cloth.makingClothBt.interactable);
        materials.SetMaterialCount(1000, 2);
        materials.SetMaterialCount(1100, 1);
        // ClickMenu re-checks the recipe against the stock: two of 1000 and one of 1100 are enough
        // for cloth 0.
        cloth.ClickMenu(0);
        Assert.True(cloth.makingClothBt.interactable);
        cloth.MakingCloth();
        // Making uses up the stock shown in menu slot 0, and worker 0's menu state turns to 0.
        Assert.Equal("0", materials.materialMenuList[0].materialCountTx.text);
        Assert.Equal(0, g.Get<CharacterManager>().allocateCharacterMenuList[0].stateNum);
        // Nothing at 29 seconds and the cloth at 31, so one making takes between the two.
        g.Wait(29);
        Assert.Equal(-1, cloth.inventoryClothItemArr[0].clothCode);
        g.Wait(2);
        Assert.Equal(0, cloth.inventoryClothItemArr[0].clothCode);
        // The made cloth carries a random bonus of at most 4%, and the worker earned 5 exp.
        Assert.InRange(cloth.inventoryClothItemArr[0].effectValue, 0f, 0.04f);
        Assert.Equal(5, g.Get<CharacterManager>().characterInfo[0].exp);
        Assert.Equal(1, cloth.clothItemInfo[0].wasMaking);
        // A slot that finishes first takes the next waiting worker; the busy slot keeps its own.
        g.Get<CharacterManager>().BuyCharacter(1);
        cloth.MakingToggle();
        materials.SetMaterialCount(1000, 4);
        materials.SetMaterialCount(1100, 2);
        // Slots 0 and 1 start 5 seconds apart; with the 22 after, slot 0 has run 32 seconds, past
        // the 29 to 31 of one making, and slot 1 has run 27.
        for (int slot = 0; slot < 2; slot++)
        {
            cloth.ClickMakingCharacter(slot);
            cloth.ClickMenu(0);
            cloth.MakingCloth();
            g.Wait(5);
        }
        g.Wait(22);
        // Slot 2 was never used, so it stays empty at -1.
        Assert.Equal(new[] { 0, 1, -1 }, cloth.makingClothCharacterArr.Select(m => m.characterCode));
    }

    [Fact]
    public void Job09_AClothOnSaleGoesOntoAFreeRack()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        var sales = g.Get<SalesManager>();
        // Three of cloth 2 stack in one slot, as the counts below show.
        foreach (int code in new[] { 2, 2, 2, 0, 1 })
            cloth.GetCloth(code);
        cloth.OpenInventoryClothObj();
        // Each of the first three inventory slots is put on sale in turn.
        for (int slot = 0; slot < 3; slot++)
        {
            cloth.inventoryClothItemArr[slot].ClickItem();
            Assert.True(cloth.sellClothBt.interactable);
            cloth.SellCloth();
        }
        // One cloth 2 is on rack 2, and its other two wait in the first queue entry while still
        // counted in slot 0, whose state 1 marks it as queued.
        Assert.Equal(2, sales.interiorObj[2].clothCode);
        Assert.Equal(2, cloth.salesClothQueue[0].clothCount);
        Assert.Equal(2, cloth.inventoryClothItemArr[0].clothCount);
        Assert.Equal(("2", "2"), (cloth.inventoryClothItemArr[0].countTx.text, cloth.salesClothQueue[0].clothCountTx.text));
        Assert.Equal(1, cloth.inventoryClothItemArr[0].stateNum);
        for (int sold = 0; sold < 3; sold++)
        {
            // Clearing rack 2 frees it as a sale would, and PopSalesClothQueue moves the next
            // queued cloth onto it.
            sales.interiorObj[2].clothCode = -1;
            cloth.PopSalesClothQueue();
        }
        Assert.Equal(0, sales.interiorObj[2].clothCode);
        // The emptied stack and cloth 0 are gone and cloth 1 has moved up to slot 0; the queue
        // entry's inventoryIndex follows it there.
        Assert.Equal(new[] { 1, -1 }, cloth.inventoryClothItemArr[..2].Select(i => i.clothCode));
        Assert.Equal(1, cloth.inventoryClothItemArr[0].stateNum);
        Assert.Equal((1, 0), (cloth.salesClothQueue[0].clothCode, cloth.salesClothQueue[0].inventoryIndex));
        // A stack that grows while queued is free to sell again once its queued units are sold.
        cloth.GetCloth(2);
        cloth.GetCloth(2);
        cloth.inventoryClothItemArr[1].ClickItem();
        cloth.SellCloth();
        cloth.GetCloth(2);
        for (int sold = 0; sold < 3; sold++)
        {
            sales.interiorObj[2].clothCode = -1;
            cloth.PopSalesClothQueue();
        }
        // The stack held 2 when queued and 3 after the extra GetCloth; the pops place cloth 1 and
        // then the 2 queued units, so one unit is left and it can be sold again.
        Assert.Equal((2, 1), (cloth.inventoryClothItemArr[0].clothCode, cloth.inventoryClothItemArr[0].clothCount));
        cloth.inventoryClothItemArr[0].ClickItem();
        Assert.True(cloth.sellClothBt.interactable);
    }

    [Fact]
    public void Job10_CustomersBuyFromRacksAndTheCounterPaysAfter20Seconds()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        var sales = g.Get<SalesManager>();
        GameManager.gameManager.GetGold(2000);
        sales.UpgradeLv(0);
        // Eight of cloth 5 are added and inventory slot 0 is put on sale.
        for (int i = 0; i < 8; i++)
            cloth.GetCloth(5);
        cloth.AddSalesClothQueue(0);
        // Clicking the table assigns a worker to sales, which the next assert checks.
        sales.interiorObj[2].ClickInterior_Table();
        Assert.NotNull(sales.characterItem);
        bool talked = false;
        // Up to 300 one-second steps run until a customer waits at the counter, noting whether the
        // sales worker's bubble was ever shown.
        for (int i = 0; i < 300 && sales.waitingCustomList.Count == 0; i++)
        {
            g.Wait(1);
            talked |= sales.salesCharacterBubbleSp.gameObject.activeSelf;
        }
        Assert.True(talked);
        Assert.Single(sales.waitingCustomList);
        g.Wait(2);
        // The counter takes 20 seconds: at 19 the gold is unchanged, at 21 it is paid.
        sales.interiorObj[0].ClickCounter();
        Assert.Equal("20s", sales.interiorObj[0].timeTx.text);
        g.Wait(19);
        // 299 is what the counter upgrade left of 2000; the sale adds 600 × 1.02 = 612, which
        // gives 911.
        Assert.Equal("299", GameManager.gameManager.goldText.text);
        g.Wait(2);
        // 600 x (1 + the worker's 1% + the level 2 counter's 1%), and cloth 5's 16 exp
        Assert.Equal("911", GameManager.gameManager.goldText.text);
        Assert.Equal("446/480", g.Get<Main>().userExpTx.text);
        // Every customer shown walks on: none is left at the door (an error would fail the test).
        g.Wait(1000);
    }

    [Fact]
    public void Job11_UpgradingTheInteriorBuysATable()
    {
        using var g = new Game();
        var sales = g.Get<SalesManager>();
        // 160000 is exactly the table's price, leaving 0.
        GameManager.gameManager.GetGold(160000);
        sales.UpgradeLv(3);
        Assert.Equal(1, sales.interiorObj[3].lv);
        Assert.True(sales.interiorObj[3].gameObject.activeSelf);
        Assert.Equal("0", GameManager.gameManager.goldText.text);
        GameManager.gameManager.GetGold(2000);
        // From 2000 the counter's next level leaves 299, which the door purchase below keeps.
        sales.UpgradeLv(0);
        Assert.Equal(2, sales.interiorObj[0].lv);
        Assert.Equal("옷 판매가격 +1% -> +2%", sales.upgradeInteriorExplainTx[0].text);
        // The step before a dia level is paid in gold too: 10000 x 4.295 for the door at level 7.
        sales.interiorObj[1].lv = 7;
        GameManager.gameManager.GetGold(42950);
        // The level is set directly, so InteriorBt_Interactable is called to refresh the buttons
        // before buying.
        sales.InteriorBt_Interactable();
        sales.UpgradeLv(1);
        Assert.Equal(8, sales.interiorObj[1].lv);
        // Exactly 42950 is spent, so the 299 left by the counter remains.
        Assert.Equal("299", GameManager.gameManager.goldText.text);
    }

    [Fact]
    public void Job12_WorkersAreBoughtLevelledAllocatedAndCancelled()
    {
        using var g = new Game().Rich();
        var characters = g.Get<CharacterManager>();
        var materials = g.Get<MaterialManager>();
        characters.BuyCharacter(1);
        // Each bought worker joins the waiting list and the wearing menu.
        Assert.Equal(2, materials.characterWaitingList.Count);
        Assert.Equal(2, g.Get<WearingManager>().wearingCharacterMenuList.Count);
        // 20 takes worker 1 from level 1 to 2 and 24 from 2 to 3, so 44 lands exactly on level 3.
        characters.GetCharacterExp(1, 20 + 24);
        Assert.Equal(3, characters.characterInfo[1].lv);
        characters.OpenAllocationPopup(0);
        characters.allocateCharacterMenuList[1].Click();
        Assert.Equal(1, characters.allocationCharacterNumArr[0]);
        // With worker 1 allocated to machine 0, the machine takes it rather than the first waiting
        // worker, as the check after six seconds shows.
        materials.materialMachine[0].ClickCharacter();
        g.Wait(6);
        Assert.Equal(1, materials.materialMachine[0].characterItem.characterCode);
        Assert.Equal(1, characters.allocateCharacterMenuList[1].stateNum);
        // Cancelling clears the allocation to -1.
        characters.allocatedCharacterItem.CancelBt();
        Assert.Equal(-1, characters.allocationCharacterNumArr[0]);
        Assert.Equal(2, materials.characterWaitingList.Count);
        // Worker 6 is bought and shown; of its three rank marks only the middle one is on.
        characters.BuyCharacter(6);
        characters.allocateCharacterMenuList[6].Click();
        Assert.Equal(new[] { false, true, false }, characters.allocatedCharacterItem.rankObj.Select(o => o.activeSelf));
        characters.allocatedCharacterItem.CancelBt();
        // The restart keeps worker 1's level and the cancelled allocation.
        using var r = g.Restart();
        Assert.Equal(3, r.Get<CharacterManager>().characterInfo[1].lv);
        Assert.Equal(-1, r.Get<CharacterManager>().allocationCharacterNumArr[0]);
    }

    [Fact]
    public void Job13_AWornClothShowsItsBonusAndSpeedsTheWorker()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        var wearing = g.Get<WearingManager>();
        var characters = g.Get<CharacterManager>();
        // GetCloth returns the inventory slot the cloth went into, used for the wearing slot
        // below.
        int slot = cloth.GetCloth(0);
        float effect = cloth.inventoryClothItemArr[slot].effectValue;
        // Clicking a waiting worker opens the wearing popup for it.
        g.Get<MaterialManager>().characterWaitingList[0].ClickCharacterPoolingItem();
        Assert.True(wearing.wearingPopupObj.activeSelf);
        wearing.wearingClothInventoryArr[slot].Click();
        // Wearing cloth 0 sets topCode 1 and the cloth records worker 0 as its wearer; after
        // cancelling, 0 and -1 mark none.
        Assert.Equal(1, characters.characterInfo[0].topCode);
        Assert.Equal(0, cloth.inventoryClothItemArr[slot].characterCode);
        // The bonus is shown as a whole percent.
        Assert.Contains("(+" + (effect * 100).ToString("F0") + "%)", wearing.characterEffectTx.text);
        // Worker 0's making factor is 1.05 without clothes, and the cloth's bonus is added to it.
        Assert.Equal(1.05f + effect, characters.CharacterEffect_Making(0, 0), 4);
        wearing.CancelWearingCloth(0);
        Assert.Equal(0, characters.characterInfo[0].topCode);
        Assert.Equal(-1, cloth.inventoryClothItemArr[slot].characterCode);
        Assert.Equal(1.05f, characters.CharacterEffect_Making(0, 0), 4);
    }

    [Fact]
    public void Job14_DiaFromTheStoreIsUnpaid_ASpecialClothIsBoughtWithDia()
    {
        using var g = new Game();
        var shop = g.Get<ShopManager>();
        shop.shopToggle.isOn = true;
        shop.ShopToggle();
        Assert.True(shop.ShopPopupObj.activeSelf);
        // The store purchase grants nothing here, so dia stays 0 until GetDia.
        shop.BuyDia(0);
        Assert.Equal(0, GameManager.gameManager.Dia);
        GameManager.gameManager.GetDia(120);
        shop.shopMenuToggles[1].isOn = true;
        shop.BuyClothToggle();
        // With 120 dia the first special cloth can be bought and the second cannot.
        Assert.True(shop.clothMenuList[0].buyBt.interactable);
        Assert.False(shop.clothMenuList[1].buyBt.interactable);
        Assert.False(shop.noticeBuyClothPopup.activeSelf);
        shop.clothMenuList[0].BuyCloth();
        // The cloth costs 100 of the 120 dia and arrives as cloth 77 in the first slot.
        Assert.Equal(20, GameManager.gameManager.Dia);
        Assert.Equal(77, g.Get<ClothManager>().inventoryClothItemArr[0].clothCode);
        Assert.True(shop.noticeBuyClothPopup.activeSelf);
    }

    [Fact]
    public void Job15_AchievementsCountAndPayTheirTier()
    {
        using var g = new Game();
        var achievement = g.Get<Achievement>();
        Assert.False(achievement.newIcon.activeSelf);
        // After a little over a minute the first repeat achievement counts 60 and the new icon
        // shows.
        g.Wait(60.01f);
        Assert.Equal(60, achievement.repeatAchievementCount[0]);
        Assert.True(achievement.newIcon.activeSelf);
        // After 60 exp, one level as in Job03, the third achievement's reward can be taken.
        g.Get<Main>().GetUserExp(60);
        achievement.OpenPopup();
        Assert.False(achievement.newIcon.activeSelf);
        Assert.True(achievement.repeatRewardButton[2].interactable);
        // Taking it pays 5 dia, resets its count to 0 of the next 5 and raises it to Lv.2.
        achievement.ReceiveDiamond_RepeatAchievement(2);
        Assert.Equal(5, GameManager.gameManager.Dia);
        Assert.Equal("0/5", achievement.repeatCountText[2].text);
        Assert.Equal("Lv.2", achievement.repeatLevelText[2].text);
    }

    [Fact]
    public void Job16_AChatLineComesBackFromTheChannelWithSwearWordsHidden()
    {
        using var g = new Game();
        var chat = g.Get<ChatManager>();
        // Chat needs a tenth of a second to connect before a line can be sent.
        g.Wait(0.1f);
        // The filtered two-character word comes back as two asterisks.
        chat.inputFieldChat.text = "안녕 씨발";
        chat.OnClickSend();
        g.Wait(0.1f);
        Assert.Equal("안녕 **", chat.latestMessage.text);
        chat.ShowChannels();
        Assert.True(chat.channelsList.activeSelf);
        // Picking ch.2 shows that channel's display name.
        chat.SelectChannel("ch.2");
        Assert.Equal("채널2", chat.channelNameText.text);
        // Clicking the last ChannelSelector made moves the chat so the next line lands in ch.3.
        Player.behaviours.OfType<ChannelSelector>().Last().OnPointerClick(null);
        chat.inputFieldChat.text = "ch.3";
        chat.OnClickSend();
        g.Wait(0.1f);
        Assert.Equal("ch.3", chat.latestMessage.text);
        chat.chatClient.TryGetChannel("ch.3", out var channel);
        Assert.Equal(new object[] { "00ch.3" }, channel.Messages);
        chat.OpenChatWindow();
        Assert.True(chat.chatWindow.activeSelf);
        // A private message from 하늘 still lets the next line through.
        chat.OnPrivateMessage("하늘", "3", "ch.2");
        chat.inputFieldChat.text = "hi";
        chat.OnClickSend();
        g.Wait(0.1f);
        Assert.Equal("hi", chat.latestMessage.text);
        // The same message from 곰이 instead blocks sending for three seconds, shown as 00:00:03.
        chat.OnPrivateMessage("곰이", "3", "ch.2");
        chat.inputFieldChat.text = "hello";
        // The Return press lasts until the frame ends, so OnEnterSend sees it without a Wait.
        Input.Press(KeyCode.Return);
        chat.OnEnterSend();
        Assert.Equal("00:00:03동안 채팅 하실 수 없습니다", chat.latestMessage.text);
    }

    [Fact]
    public void Job17_ARewardedAdPaysOneToFiveDia_TheBannerHidesInTheDressUpView()
    {
        using var g = new Game();
        // One rewarded ad pays between 1 and 5 dia and says how many in the notice text.
        g.Get<Ads>().ShowRewardedAd();
        Assert.InRange(GameManager.gameManager.Dia, 1, 5);
        Assert.Equal("다이아 " + GameManager.gameManager.Dia + "개 Get!", g.Get<SaveLoad>().errorText.text);
        Assert.True(BannerView.last.shown);
        // Switching to the dress-up view hides the banner.
        g.Get<SaveLoad>().ChangeToOutGame();
        Assert.False(BannerView.last.shown);
        // An Ads made after the banner was set shows the same banner.
        var later = new GameObject("Ads").AddComponent<Ads>();
        // A short wait lets the new Ads run before BannerShow.
        g.Wait(0.1f);
        later.BannerShow();
        Assert.True(BannerView.last.shown);
    }

    [Fact]
    public void Job18_SoundAndChatSwitchAndAreSaved()
    {
        using var g = new Game();
        var option = g.Get<Option>();
        option.soundToggle[0].isOn = false;
        option.soundToggle[1].isOn = true;
        // OffSound reads both toggles; with the first off the background audio is disabled.
        option.OffSound();
        Assert.False(option.backgroundAd.enabled);
        option.ChatOnOff();
        Assert.False(option.chatObj.activeSelf);
        // Community records the address through Application.OpenURL, which here only stores it.
        option.Community();
        Assert.Equal("https://cafe.example/community", Application.openedURL);
        // All three settings come back after the restart.
        using var r = g.Restart();
        Assert.False(r.Get<Option>().backgroundAd.enabled);
        Assert.True(r.Get<Option>().soundToggle[1].isOn);
        Assert.False(r.Get<Option>().chatObj.activeSelf);
    }

    [Fact]
    public void Job19_TheDressUpViewDressesAndPosesTheCharacterPerSlot()
    {
        using var g = new Game();
        // Cloth 4 is marked made, so its dress-up entry is available while cloth 0, never made,
        // shows ???.
        g.Get<ClothManager>().SetWasMaking(4);
        g.Get<SaveLoad>().ChangeToOutGame();
        var animation = g.Get<AnimationManager>();
        var top = animation.clothMenuList.First(m => m.clothCode == 4);
        Assert.True(top.wasMade);
        Assert.Equal("???", animation.clothMenuList.First(m => m.clothCode == 0).stateTx.text);
        top.Click();
        // Cloth 4 puts the third top's center sprite on the girl's body.
        var worn = global::CharacterInfo.characterInfo.clothes_top[2].center;
        Assert.Same(worn, animation.girlSetting.body_centerSprite);
        // Pose 2 starts the dance animation on track 0.
        animation.ClickPose(2);
        Assert.Equal("dance", animation.girlSetting.spineAnimationState.tracks[0].AnimationName);
        animation.ClickMouth(3);
        animation.ClickBackground(3);
        using var r = g.Restart();
        // The chosen mouth and background are kept across the restart.
        Assert.Equal(5, r.Get<AnimationManager>().characterDisplayInfo[4]);
        Assert.Same(global::CharacterInfo.characterInfo.mouth[3], r.Get<AnimationManager>().girlSetting.mouthSprite);
        Assert.Same(r.Get<AnimationManager>().backgroundSps[3], r.Get<AnimationManager>().backgroundImg.sprite);
        // Tapping the shown character again keeps the look chosen since, as the slot saved it.
        var again = r.Get<AnimationManager>();
        again.ClickHair(3);
        again.ClickCharacter(0);
        Assert.Same(global::CharacterInfo.characterInfo.hair[3].front_hair[0], again.girlSetting.front_hairSprite);
        again.ClickCharacter(1);
        again.ClickCharacter(1);
        Assert.Same(global::CharacterInfo.characterInfo.boyHair[0].front_hair[0], again.boySetting.front_hairSprite);
    }

    [Fact]
    public void Job20_EscapeOpensTheQuitPopupAndQuitEndsTheGame()
    {
        using var g = new Game();
        Assert.False(g.Get<Main>().quitGamePopup.activeSelf);
        // The Escape press is read in the frame the 0.02-second wait runs.
        Input.Press(KeyCode.Escape);
        g.Wait(0.02f);
        Assert.True(g.Get<Main>().quitGamePopup.activeSelf);
        g.Get<Main>().QuitBt();
        // Player.quit is what Application.Quit sets.
        Assert.True(Player.quit);
    }

    [Fact]
    public void Job21_MoneyTextsAndSpendingNoMoreThanHeld()
    {
        using var g = new Game();
        // A marks thousands and B millions: 2300 is 2.3A and 1234567 is 1.23B.
        Assert.Equal("1.23B", Calculator.calculator.ChangeNumber(1234567));
        Assert.Equal("2.3A", Calculator.calculator.ChangeNumber(2300));
        // 3725 seconds are 1 hour, 2 minutes and 5 seconds.
        Assert.Equal("01:02:05", Calculator.calculator.TimeTextIncludeHour(3725));
        GameManager.gameManager.GetGold(100);
        // Spending more than is held fails and takes nothing; with 0 dia even 1 is refused.
        Assert.False(GameManager.gameManager.SpendGold(101));
        Assert.False(GameManager.gameManager.SpendDia(1));
        Assert.Equal("100", GameManager.gameManager.goldText.text);
    }

    [Fact]
    public void Job22_TheConsoleDrawsTheLastLogLines()
    {
        using var g = new Game();
        for (int i = 0; i < 40; i++)
            Debug.Log("line " + i);
        g.Wait(0.02f);
        Assert.Equal(Enumerable.Range(10, 30).Select(i => "line " + i), GUI.labels);
    }

    [Fact]
    public void Job23_ATapSpawnsAnEffectThatIsPooledAndReused_TheDemoSwitchesEffectsAndPause()
    {
        using var g = new Game("VVClickEffectDemo");
        var holder = g.Get<VVClickEffect>();
        Assert.True(holder.IsConfigOK());
        // A tap spawns the effect under the holder.
        Click(400, 600);
        Assert.Equal(2, holder.transform.childCount);
        // The stub's particle system stops after its 1-second duration, so after 1.1 seconds the
        // effect is back in the pool.
        g.Wait(1.1f);
        Assert.Equal(1, holder.pool.PoolCount());
        // The next tap reuses it, emptying the pool, and the holder again has two children.
        Click(400, 600);
        Assert.Equal(0, holder.pool.PoolCount());
        Assert.Equal(2, holder.transform.childCount);
        // These taps at y 1170 and 1110 on the 1280-pixel screen switch effects until Ring is
        // chosen.
        Click(10, Screen.height - 110);
        Click(10, Screen.height - 170);
        Assert.Equal("Ring", holder.clickEffectPrefab.name);
        var turning = g.Get<VVRotateSelf>().transform;
        Assert.True(turning.eulerAngles.y > 0);
        // This tap pauses the demo by setting timeScale to 0, so Time.Advance gives a deltaTime of
        // 0 and the rotation holds through a one-second wait.
        Click(150, 100);
        Assert.Equal(0, Time.timeScale);
        float paused = turning.eulerAngles.y;
        g.Wait(1);
        Assert.Equal(paused, turning.eulerAngles.y);
    }

    /// <summary>
    /// Puts the mouse at x, y, presses button 0 for one frame and runs that frame with a
    /// 0.02-second wait.
    /// </summary>
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.Press(KeyCode.Mouse0);
        Taps.Wait(0.02f);
    }

    [Fact]
    public void Job24_TheSmallExamplesDoWhatTheirCodeSays()
    {
        // Each block disposes its Game, checking errors and deleting prefs, before the next scene
        // loads.
        using (var g = new Game("ChatTest"))
        {
            g.Get<ChatTest>().chatBox.text = "hi";
            // Return sends the chat box's text into the panel.
            Input.Press(KeyCode.Return);
            g.Wait(0.02f);
            Assert.Equal("hi", g.Get<ChatTest>().chatPanel.GetComponentInChildren<UnityEngine.UI.Text>().text);
        }
        using (var g = new Game("ChatIdCheckerUI"))
            Assert.StartsWith("<Color=Red>WARNING:</Color>", g.Get<ChatIdCheckerUI>().Description.text);
        // Benchmark03 builds 12 TextMeshPro texts.
        using (var g = new Game("Benchmark03"))
            Assert.Equal(12, Player.behaviours.OfType<TMPro.TextMeshPro>().Count());
        using (var g = new Game())
        {
            // The list must already be in ascending order of a.
            var list = g.Get<SortTest>().testList;
            Assert.Equal(list.OrderBy(t => t.a).Select(t => t.a), list.Select(t => t.a));
        }
    }
}
