/*
 * Plays a match from team choice to the end of a game: alice enters roomA, usually with bob
 * already on the counter team through WithBob, and remote rpc, spawn and set commands play the
 * other side. Contacts are delivered by sending OnTriggerEnter2D or OnTriggerStay2D to a named
 * object, and timed behaviour is driven by wait. Results are read from the timer, winner, score,
 * money, health and ammo texts, from the player's custom properties and from the cells present in
 * the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
    [Fact]
    public void TeamChoiceIsRefusedForTheBiggerTeamAndSpawnsInWarmUp()
    {
        EnterRoom();
        // With bob on t and no counter player, joining t is refused; the team buttons stay up and
        // no cell spawns.
        Do("remote join bob t", "click Terrorist");
        Assert.Equal("There are too much terrorist cells", Text("WarningText"));
        Assert.True(Shown("TeamSelectionButtons"));
        Assert.Empty(Cells());
        // With carol on ct the teams are tied 1 to 1, so alice may join ct; together with the
        // refusals here and in TheSmallerCounterTeamIsRefusedToo, this shows that a team is
        // refused only while it already has more players than the other.
        Do("remote join carol ct", "click Counter");
        Assert.Equal("ct", Prop("team"));
        // A counter player gets one of the spawn indices 5, 6 or 7 and the PlayerObject2 cell, and
        // the master then sees StartMatch.
        Assert.Contains(Prop("spawn"), new[] { "5", "6", "7" });
        Assert.True(Shown("StartMatch"));
        Assert.Equal("PlayerObject2(Clone)", Cells().Single().name);
    }

    [Fact]
    public void ARoundStartReachesAPlayerWithoutATeam()
    {
        EnterRoom();
        // RestartMatch from a remote starts the round timer for alice even though she has no team:
        // after 0.9 s it reads 1:59.
        Do("remote rpc Canvas RestartMatch", "wait 0.9");
        Assert.Equal("1:59", Text("RoundTimerText"));
        // Choosing Terrorist while a round runs, then another round start, still leaves no cell in
        // the scene.
        Do("remote join bob t", "click Terrorist", "remote rpc Canvas StartRoundRPC", "wait 0.9");
        Assert.Equal("1:59", Text("RoundTimerText"));
        Assert.Empty(Cells());
    }

    [Fact]
    public void TheSmallerCounterTeamIsRefusedToo()
    {
        EnterRoom();
        // Bob alone on ct makes the counter team the bigger one, so alice's Counter pick is
        // refused while Terrorist is accepted.
        Do("remote join bob ct", "click Counter");
        Assert.Equal("There are too much counter cells", Text("WarningText"));
        Do("click Terrorist");
        Assert.Equal("t", Prop("team"));
    }

    [Fact]
    public void SpawnMakesTheTeamsCellWithFullHealthSkinAndDefaultPistol()
    {
        EnterRoom("Terrorist");
        GameObject cell = Cells().Single();
        Assert.Equal("Terrorist", cell.tag);
        // A terrorist spawns at SpawnPoint0 with 100 health, the default TerroristSkin0 and the
        // Weapon4 gun.
        Assert.Equal(Find("SpawnPoint0").transform.position, cell.transform.position);
        Assert.Equal("100", Text("HealthText"));
        Assert.Equal("TerroristSkin0", cell.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Weapon4", cell.GetComponent<MatchController>().GetGun().GetComponent<SpriteRenderer>().sprite.name);
        // The first number is the loaded rounds: one shot takes it from 20/100 to 19/100 in the
        // fire test below.
        Assert.Equal("20/100", Text("AmmoText"));
        Assert.Equal("alive", Prop("status"));
    }

    [Fact]
    public void CounterCellGetsTheP2000()
    {
        EnterRoom("Counter");
        Do("wait 0.02");
        // The counter default gun is Weapon6 with 13/39; the test waits one extra frame before
        // reading it.
        Assert.Equal("Weapon6", Cells()[0].GetComponent<MatchController>().GetGun().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("13/39", Text("AmmoText"));
    }

    [Fact]
    public void MoveStickPushesTheCellAndTheCameraFollows()
    {
        EnterRoom("Terrorist");
        // Dragging the stick for a second leaves the cell with x above -9 and y at -3 to two
        // decimals, and the map camera has the same x as the cell.
        Do("press MoveUFO", "drag MoveUFO 300 100", "wait 1");
        GameObject cell = Cells()[0];
        Assert.True(cell.transform.position.x > -9);
        Assert.Equal(-3, cell.transform.position.y, 2);
        Assert.Equal(cell.transform.position.x, Find("MapCamera(Clone)").transform.position.x);
        Do("release MoveUFO");
        // Releasing the stick sets its X delta back to 0.
        Assert.Equal(0, Find("MoveUFO").GetComponent<UfoController>().GetDeltaX());
    }

    [Fact]
    public void CameraOfAPlayerWithoutACellDriftsWithTheStick()
    {
        EnterRoom();
        // Without a cell, the stick moves the camera itself upward.
        Do("press MoveUFO", "drag MoveUFO 100 150", "wait 1");
        Assert.True(Find("MapCamera(Clone)").transform.position.y > 0.5f);
    }

    [Fact]
    public void CellSizeFollowsHealth()
    {
        EnterRoom("Terrorist");
        Assert.Equal(0.5f, Cells()[0].transform.localScale.x, 3);
        int id = Cells()[0].GetComponent<PhotonView>().viewID;
        // Scale grows with health: 100 health gives 0.5, and after AddHealth of 100 for the cell's
        // own view id the scale is 0.9.
        Do("remote rpc " + Cells()[0].name + " AddHealth " + id + " 100");
        Assert.Equal(0.9f, Cells()[0].transform.localScale.x, 3);
    }

    [Fact]
    public void SplitHalvesHealthAndSizeAndTheCameraFollowsTheNewCell()
    {
        WithBob();
        // Splitting 100 health leaves two cells of 50, each scaled below 0.5, while HealthText
        // shows their sum of 100 and the camera moves to the new second cell.
        Do("press SplitButton", "wait 0.5");
        GameObject[] cells = Cells();
        Assert.Equal(2, cells.Length);
        Assert.All(cells, c => Assert.Equal(50, c.GetComponent<PlayerObject>().GetHealth()));
        Assert.All(cells, c => Assert.True(c.transform.localScale.x < 0.5f));
        Assert.Equal("100", Text("HealthText"));
        Assert.Equal(cells[1].transform.position.x, Find("MapCamera(Clone)").transform.position.x);
        // HitBy targets Cells()[0]; a 60 power hit removes that 50 health half, the other half
        // remains, HealthText drops to 50 and no death is counted.
        HitBy("bob", 60, 9);
        Assert.Equal("50", Text("HealthText"));
        Assert.Equal(cells[1], Cells().Single());
        Assert.Equal(0, Prop("death"));
    }

    [Fact]
    public void NoSplitUnderHundredHealth()
    {
        WithBob();
        // A 10 power hit leaves 90 health, under 100, so pressing split does nothing.
        HitBy("bob", 10, 9);
        Do("press SplitButton", "wait 0.1");
        Assert.Single(Cells());
    }

    [Fact]
    public void ABiggerEnemyCellEatsTheCell()
    {
        WithBob();
        Do("remote spawn bob PlayerObject2 -10 -3");
        // The overlap is reported from alice's cell; bob becomes the killer, his kill count
        // becomes 1 and his cell reads 100 health.
        Do("send PlayerObject(Clone) OnTriggerStay2D bob.PlayerObject2");
        Assert.Equal(100, Find("bob.PlayerObject2").GetComponent<PlayerObject>().GetHealth());
        Assert.Equal("bob", Text("KillerName"));
        Assert.Equal("KillIcon27", Find("KillIcon").GetComponent<Image>().sprite.name);
        Assert.Equal(1, PhotonRemote.Find("bob").allProperties["kill"]);
    }

    [Fact]
    public void ACellOfTheOwnTeamIsNotEaten()
    {
        WithBob();
        // Bob's cell here uses the PlayerObject prefab of alice's terrorist cell, and the overlap
        // counts no death.
        Do("remote spawn bob PlayerObject 0 0", "send PlayerObject(Clone) OnTriggerStay2D bob.PlayerObject", "wait 0.1");
        Assert.Equal(0, Prop("death"));
    }

    [Fact]
    public void FireButtonShootsABulletInTheAimDirectionOncePerPressForASemiAutomaticGun()
    {
        EnterRoom("Terrorist");
        // Pressing at screen point 700,150 aims upward: after a second a single bullet is above y
        // 5 with the default gun's power of 4, and ammo drops 20 to 19.
        Do("press FireButton 700 150", "wait 1");
        GameObject bullet = Find("Bullet(Clone)");
        Assert.Single(Engine.Objects, go => go.name == "Bullet(Clone)");
        Assert.True(bullet.transform.position.y > 5);
        Assert.Equal(4, bullet.GetComponent<Bullet>().GetPower());
        Assert.Equal("19/100", Text("AmmoText"));
        // Holding adds no shots; only a release and a new press fire again, taking ammo to 18.
        Do("release FireButton", "press FireButton 700 150", "wait 0.1");
        Assert.Equal("18/100", Text("AmmoText"));
        // After two wall contacts no bullet remains.
        Do("send Bullet(Clone) OnTriggerEnter2D Wall", "send Bullet(Clone) OnTriggerEnter2D Wall");
        Assert.DoesNotContain(Engine.Objects, go => go.name == "Bullet(Clone)");
    }

    [Fact]
    public void AnAutomaticGunFiresWhileHeldAtItsRate()
    {
        EnterRoom("Terrorist");
        // AddScore for a terrorist round win raises alice's money from 800 to 4300, enough to buy
        // the rifle in the TBuy zone; it then keeps firing while the button is held, ending at
        // 22/90 after 0.9 s.
        Do("remote rpc Canvas AddScore 0 0 t 1", "send PlayerObject(Clone) OnTriggerEnter2D TBuy", "click ShoppingCart", "click Rifles", "click Gun34", "click Buy");
        Do("press FireButton 700 150", "wait 0.9");
        Assert.Equal("22/90", Text("AmmoText"));
    }

    [Fact]
    public void BulletsAreClearedWhenARoundStarts()
    {
        WithBob();
        // A bullet already fired is gone once StartMatch begins a round.
        Do("press FireButton 700 150", "release FireButton", "click StartMatch", "wait 0.1");
        Assert.DoesNotContain(Engine.Objects, go => go.name == "Bullet(Clone)");
    }

    [Fact]
    public void AnotherPlayersBulletTakesItsPowerAndKillsAtZero()
    {
        WithBob();
        // Each hit takes the bullet's power: 100 − 60 = 40, and a second 60 kills. The kill icon
        // name carries the weapon id passed to HitBy, 9.
        HitBy("bob", 60, 9);
        Assert.Equal(40, Health());
        HitBy("bob", 60, 9);
        Assert.Equal("bob", Text("KillerName"));
        Assert.Equal("alice", Text("DeadName"));
        Assert.Equal("KillIcon9", Find("KillIcon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OwnBulletsDoNotHurtOwnCells()
    {
        EnterRoom("Terrorist");
        // Alice's own bullet touching her own cell leaves 100 health.
        Do("press FireButton 700 150", "send PlayerObject(Clone) OnTriggerEnter2D Bullet(Clone)");
        Assert.Equal(100, Health());
    }

    [Fact]
    public void DeathCountsForBothPlayersAndRespawnsInWarmUp()
    {
        WithBob();
        Do("remote rpc Canvas AddScore 0 0 t 1", "send PlayerObject(Clone) OnTriggerEnter2D TBuy", "click ShoppingCart", "click Rifles", "click Gun34", "click Buy");
        // After dying in warm up, death and bob's kill count are both 1, and the cell respawns
        // with 100 health and the default Weapon4 instead of the bought rifle.
        HitBy("bob", 100, 9);
        Assert.Equal(1, Prop("death"));
        Assert.Equal(1, PhotonRemote.Find("bob").allProperties["kill"]);
        Assert.Equal("Weapon4", Cells()[0].GetComponent<MatchController>().GetGun().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(100, Health());
        Assert.True(Shown("KillEntry(Clone)"));
        // The kill feed entry is gone after five seconds.
        Do("wait 5");
        Assert.False(Shown("KillEntry(Clone)"));
        Do("remote rpc Canvas KillerUIRPC alice bob 4");
        Assert.Equal("1900$", Text("MoneyText"));
    }

    [Fact]
    public void ATeamWipedOutLosesTheRoundAndTheNextStartsSixSecondsLater()
    {
        WithBob();
        // A round shows 1:59 after 0.9 s.
        Do("click StartMatch", "wait 0.9");
        Assert.Equal("1:59", Text("RoundTimerText"));
        // Killing alice's only cell wipes out the terrorists: CT wins and scores 1, alice has no
        // cell left, and her money goes from the 800 set at StartMatch to 2200.
        HitBy("bob", 100, 9);
        Assert.Equal("0", Text("HealthText"));
        Assert.Equal("Counter Terrorist Cells Win", Text("WinnerText"));
        Assert.Equal("CT Cells: 1", Text("CTScoreText"));
        Assert.Equal("2200$", Text("MoneyText"));
        Assert.Empty(Cells());
        // Six seconds later the winner text is hidden and a new cell has spawned.
        Do("wait 6");
        Assert.False(Find("WinnerText").GetComponent<Text>().enabled);
        Assert.Single(Cells());
    }

    [Fact]
    public void WinnersGet3500AndARoundRunsOutAsADraw()
    {
        WithBob();
        // Marking bob dead and sending a player recount makes terrorists win, so alice has 800 +
        // 3500 = 4300.
        Do("click StartMatch", "remote set bob status dead", "send Canvas PlayerCountRPC");
        Assert.Equal("Terrorist Cells Win", Text("WinnerText"));
        Assert.Equal("4300$", Text("MoneyText"));
        // After the six second break, a round of 120 s with both teams alive ends as a draw.
        Do("wait 6", "wait 120");
        Assert.Equal("Round Draw", Text("WinnerText"));
    }

    [Fact]
    public void EightRoundWinsEndTheMatchWithTheScoreboardThenTheLobby()
    {
        WithBob();
        Do("click StartMatch");
        // Each pass kills alice and waits just past the six second break, so the CT score climbs
        // by one per round.
        for (int round = 0; round < 8; round++)
        {
            HitBy("bob", 100, 9);
            Do("wait 6.1");
        }
        Assert.Equal("CT Cells: 8", Text("CTScoreText"));
        Assert.True(Shown("ScorePanel"));
        // After the eighth win the scoreboard shows, and six seconds later alice has left to the
        // lobby.
        Do("wait 6");
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(Shown("LobbyPanel"));
    }

    [Fact]
    public void StartMatchResetsScoresAndMoneyAndALeaverBringsWarmUpBack()
    {
        WithBob();
        Do("remote rpc Canvas AddScore 0 0 t 1");
        HitBy("bob", 100, 9);
        // StartMatch resets death to 0 and money to 800 even after an earlier win and a death,
        // marks the room Started and hides its own button.
        Do("click StartMatch");
        Assert.Equal("Started", PhotonNetwork.room.customProperties["status"]);
        Assert.Equal(0, Prop("death"));
        Assert.Equal("800$", Text("MoneyText"));
        Assert.False(Shown("StartMatch"));
        // Bob leaving mid-match puts the room back to WarmUp.
        Do("remote leave bob", "wait 0.1");
        Assert.Equal("WarmUp", PhotonNetwork.room.customProperties["status"]);
        Assert.Equal("Warm Up", Text("RoundTimerText"));
    }

    [Fact]
    public void PlayersComingAndGoingAreAnnouncedAndTheMasterRecountsTeams()
    {
        WithBob();
        Assert.Equal("bob is connected", Text("WarningText"));
        // Once bob has gone and alice is alone in the room, StartMatch is hidden.
        Do("remote leave bob");
        Assert.Equal("bob is disconnected", Text("WarningText"));
        Assert.False(Shown("StartMatch"));
    }
}
