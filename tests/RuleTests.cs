/*
 * Pins the game's rules with xUnit facts, each building a fresh Game that is disposed when the
 * test ends, reaching managers through Get and advancing simulated time with Wait. Tests that call
 * Rich expect the diamond balance to start at 100000, so each cost check is asserted as a
 * difference from that balance. Apart from the calculator texts and the level table, each test
 * drives managers through their public calls and then inspects array slots, where -1 marks an
 * empty code.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void NumberAndTimeTexts()
    {
        using var g = new Game();
        var c = Calculator.calculator;
        Assert.Equal("999", c.ChangeNumber(999));
        // 12399 is expected to shorten to one decimal with a unit letter, 12.399 becoming "12.3A",
        // while 999 stays plain.
        Assert.Equal("12.3A", c.ChangeNumber(12399));
        Assert.Equal("2:05", c.TimeText(125));
        // A negative second count is expected to read as zero, not as a negative time.
        Assert.Equal("0:00", c.TimeText(-5));
        Assert.Equal("00:00:00", c.TimeTextIncludeHour(0));
        // 90000 seconds is 25 hours, so the day form applies; 3725 seconds is 1 h 2 min 5 s and
        // stays in clock form.
        Assert.Equal("1일", c.TimeTextIncludeDay(90000));
        Assert.Equal("01:02:05", c.TimeTextIncludeDay(3725));
    }

    [Fact]
    public void TheLevelCurve()
    {
        using var g = new Game();
        var main = g.Get<Main>();
        // Levels 1 to 4 double from 60, then level 5 adds 240 instead of doubling again.
        Assert.Equal(new double[] { 60, 120, 240, 480, 720 }, main.expArr[1..6]);
        Assert.Equal(475000, main.expArr[30]);
        // The third argument compares to three decimal places, so this level's value may be
        // fractional.
        Assert.Equal(380000, main.expArr[29], 3);
    }

    [Fact]
    public void MachinesAndInteriorCostDiaAtLevels8And13AndGoldBetween()
    {
        using var g = new Game().Rich();
        var machine = g.Get<MaterialManager>().materialMachine[0];
        var sales = g.Get<SalesManager>();
        machine.lv = 8;
        machine.UpgradeLv();
        // Upgrading from level 8 costs 5 diamonds; the next upgrade reaches level 10 with no
        // further diamond change.
        Assert.Equal(100000 - 5, GameManager.gameManager.Dia);
        machine.UpgradeLv();
        Assert.Equal(10, machine.lv);
        Assert.Equal(100000 - 5, GameManager.gameManager.Dia);
        machine.lv = 13;
        machine.UpgradeLv();
        // Upgrading from level 13 costs 15 more, for 20 in total.
        Assert.Equal(100000 - 20, GameManager.gameManager.Dia);
        sales.interiorObj[1].lv = 8;
        sales.UpgradeLv(1);
        // An interior upgrade from level 8 costs 50 diamonds, bringing the total to 70.
        Assert.Equal(100000 - 70, GameManager.gameManager.Dia);
    }

    [Fact]
    public void AHigherRanksMaterialCodeMapsToItsInventoryIndex()
    {
        using var g = new Game();
        Assert.Equal(19, g.Get<MaterialManager>().MaterialIndex(1304));
    }

    [Fact]
    public void UnwearableClothesStackAndTheInventoryCompactsAfterASale()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        // Code 2 returns slot 0 both times, so a second copy adds to the same slot, while code 0
        // takes a new slot each time.
        Assert.Equal(0, cloth.GetCloth(2));
        Assert.Equal(0, cloth.GetCloth(2));
        Assert.Equal(1, cloth.GetCloth(0));
        Assert.Equal(2, cloth.GetCloth(0));
        Assert.Equal(2, cloth.inventoryClothItemArr[0].clothCount);
        // Selling slot 1 moves slot 2 up into it and empties the last used slot; the wearing
        // inventory mirrors that shift.
        cloth.AddSalesClothQueue(1);
        Assert.Equal(0, cloth.inventoryClothItemArr[1].clothCode);
        Assert.Equal(-1, cloth.inventoryClothItemArr[2].clothCode);
        Assert.Equal(0, g.Get<WearingManager>().wearingClothInventoryArr[1].clothCode);
        Assert.Equal(-1, g.Get<WearingManager>().wearingClothInventoryArr[2].clothCode);
    }

    [Fact]
    public void TheSaleQueueHoldsFiveAndFeedsTheRackABuyerEmpties()
    {
        using var g = new Game();
        var cloth = g.Get<ClothManager>();
        var sales = g.Get<SalesManager>();
        // Seven items are offered: rack 2 receives one and the queue fills all five of its places.
        for (int i = 0; i < 7; i++)
            cloth.AddSalesClothQueue(cloth.GetCloth(0));
        Assert.Equal(0, sales.interiorObj[2].clothCode);
        Assert.All(cloth.salesClothQueue, q => Assert.Equal(0, q.clothCode));
        Assert.Equal(-1, cloth.inventoryClothItemArr[5].stateNum);
        // Emptying rack 2 by hand lets the pop move the queue head onto it, leaving the queue's
        // last place empty.
        sales.interiorObj[2].clothCode = -1;
        cloth.PopSalesClothQueue();
        Assert.Equal(0, sales.interiorObj[2].clothCode);
        Assert.Equal(-1, cloth.salesClothQueue[4].clothCode);
    }

    [Fact]
    public void ABanRunsOut()
    {
        using var g = new Game();
        var chat = g.Get<ChatManager>();
        chat.OnPrivateMessage("곰이", "2", "ch.1");
        // The wait outlasts the ban length passed as "2", so sending afterwards must go through.
        g.Wait(2.1f);
        chat.inputFieldChat.text = "hi";
        chat.OnClickSend();
        g.Wait(0.1f);
        Assert.Equal("hi", chat.latestMessage.text);
    }

    [Fact]
    public void ACustomerTriesRack2OnEveryWalk()
    {
        using var g = new Game();
        var sales = g.Get<SalesManager>();
        // Opening rack 4 at level 1 sets up the layout the walking customer checks.
        sales.interiorObj[4].lv = 1;
        // The spawn loop never shows the last pooled customer, so only these two walks move it.
        var custom = sales.salesCustomList[9];
        for (int walk = 0; walk < 2; walk++)
        {
            custom.gameObject.SetActive(true);
            g.Wait(0.1f);
            custom.StartMove();
            bool toldEmpty = false;
            // At most 400 ticks of 0.1 s, 40 s per walk, while the customer is still active.
            for (int i = 0; i < 400 && custom.gameObject.activeSelf; i++)
            {
                g.Wait(0.1f);
                // The empty-rack bubble has to appear while the customer is left of x = -2.5.
                toldEmpty |= custom.wordBubbleSp.gameObject.activeSelf && custom.transform.localPosition.x < -2.5f;
            }
            Assert.True(toldEmpty);
        }
    }

    [Fact]
    public void NewCustomersComeOnlyFromThoseNotOnTheFloorAsThePoolShrinks()
    {
        using var g = new Game().Rich();
        // A fixed seed makes the customers' random choices repeat from run to run.
        Random.InitState(7);
        var cloth = g.Get<ClothManager>();
        var sales = g.Get<SalesManager>();
        for (int rack = 2; rack < 6; rack++)
            sales.interiorObj[rack].lv = 10;
        sales.interiorObj[1].lv = 25;
        for (int i = 0; i < 30; i++)
            cloth.GetCloth(2);
        cloth.AddSalesClothQueue(0);
        // Buyers fill the waiting queue and the counter serves one at a time; an error fails the test.
        for (int i = 0; i < 300; i++)
        {
            g.Wait(1);
            // The counter is clicked at i = 0, 21, 42 and so on, 15 times in 300 seconds.
            if (i % 21 == 0)
                sales.interiorObj[0].ClickCounter();
        }
    }

    [Fact]
    public void AClothFinishedWithAFullInventoryStillFreesItsMakingSlot()
    {
        using var g = new Game().Rich();
        var cloth = g.Get<ClothManager>();
        // One cloth per slot fills the inventory before making starts.
        for (int i = 0; i < cloth.inventoryClothItemArr.Length; i++)
            cloth.GetCloth(0);
        cloth.clothMenuList[0].BuyClothDesign();
        // Two of material 1000 and one of 1100 are supplied for the bought design.
        g.Get<MaterialManager>().SetMaterialCount(1000, 2);
        g.Get<MaterialManager>().SetMaterialCount(1100, 1);
        cloth.makingToggle.isOn = true;
        cloth.MakingToggle();
        cloth.ClickMakingCharacter(0);
        cloth.MakingCloth();
        // 31 seconds is waited so the making can finish; the slot must then be empty though no
        // inventory slot is free.
        g.Wait(31);
        Assert.Equal(-1, cloth.makingClothCharacterArr[0].clothCode);
    }

    [Fact]
    public void AWorkerKeepsExpAtItsCapUntilTheCapIsRaised()
    {
        using var g = new Game().Rich();
        var characters = g.Get<CharacterManager>();
        characters.BuyCharacter(6);
        Assert.Equal(100000 - 100, GameManager.gameManager.Dia);
        // A second purchase of the same worker leaves the balance unchanged.
        characters.BuyCharacter(6);
        Assert.Equal(100000 - 100, GameManager.gameManager.Dia);
        // The large grant stops at level 10, keeping leftover exp that the raise to level 20 then
        // consumes.
        characters.GetCharacterExp(6, 100000);
        Assert.Equal(10, characters.characterInfo[6].lv);
        double kept = characters.characterInfo[6].exp;
        characters.ExpendCharacterLv(6);
        // Raising the cap costs 200 diamonds on top of the 100 purchase.
        Assert.Equal(100000 - 300, GameManager.gameManager.Dia);
        Assert.Equal(20, characters.characterInfo[6].lv);
        Assert.True(characters.characterInfo[6].exp < kept);
    }

    [Fact]
    public void OnlyAWaitingWorkerGoesToAnEmptyStation()
    {
        using var g = new Game().Rich();
        var characters = g.Get<CharacterManager>();
        var materials = g.Get<MaterialManager>();
        characters.BuyCharacter(1);
        materials.materialMachine[0].ClickCharacter();
        characters.OpenAllocationPopup(0);
        // Entry 1 is not taken at station 0, so its slot stays -1.
        characters.allocateCharacterMenuList[1].Click();
        Assert.Equal(-1, characters.allocationCharacterNumArr[0]);
        characters.OpenAllocationPopup(1);
        // At station 1 entry 0 is refused and entry 1 is placed, which also empties the waiting
        // list.
        characters.allocateCharacterMenuList[0].Click();
        Assert.Equal(-1, characters.allocationCharacterNumArr[1]);
        characters.allocateCharacterMenuList[1].Click();
        Assert.Equal(1, characters.allocationCharacterNumArr[1]);
        Assert.Empty(materials.characterWaitingList);
    }

    [Fact]
    public void AWorkersRateDividesMakingTimesAndTheChosenDesignsTimeIsShown()
    {
        using var g = new Game().Rich();
        var machine = g.Get<MaterialManager>().materialMachine[0];
        machine.ClickCharacter();
        // A rate of 1.05 divides the 5 s base, about 4.762 s.
        Assert.Equal(5 / 1.05f, machine.makingTime, 3);
        var cloth = g.Get<ClothManager>();
        cloth.makingToggle.isOn = true;
        cloth.MakingToggle();
        g.Get<CharacterManager>().BuyCharacter(2);
        cloth.MakingToggle();
        cloth.ClickMakingCharacter(0);
        cloth.ClickMenu(3);
        // 40 / 1.05 is about 38.1, truncated to 38 seconds before formatting.
        Assert.Equal(Calculator.calculator.TimeTextIncludeHour((int)(40 / 1.05f)), cloth.selectMakingTimeTx.text);
    }
}
