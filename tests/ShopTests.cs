/*
 * xUnit facts drive the shop through Play. Each starts a game with a set amount of money and sends
 * click, wait, screen and show commands through Do. Each purchase is confirmed with Yes. Restart
 * then reloads the game, and the test checks the static Play.Saved values and the shown objects,
 * so every purchase is tested for what survives the reload rather than only the live scene.
 * Coordinate clicks pick types, swatches and logos by their place on the screen.
 */
using Xunit;

public class ShopTests
{
	[Fact]
	public void AShirtTypeWithColoursAndALogoIsBoughtAndStillWornAfterARestart()
	{
		// The 200-dollar item leaves 5000 − 200 = 4800 after the restart.
		Play play = Play.WithMoney(5000);
		play.Do("click Upgrade character", "click Character", "click Clothing", "click Shirts", "click T-Shirt");
		// The next type, the first colour one step on, the second colour's last swatch, the third logo.
		play.Do("click 1107 198", "click 1210 284", "click 1134 377", "click 834 470");
		Assert.Contains("Label \"Pocket\"", play.Screen());
		// The string from Do carries the screen text, so the price in the confirmation can be
		// checked before Yes commits it.
		Assert.Contains("Are you sure you want to buy this clothing item for 200 dollars?", play.Do("click Buy", "screen"));
		play.Do("click Yes");
		// Restart hands back a new Play, and reassigning it keeps the later commands on the
		// reloaded game.
		play = play.Restart();
		Assert.Equal(4800, Play.Saved.Money);
		Assert.Equal("0:1:2,5:2;", Play.Saved.BoughtClothing[1]);
		string shirt = play.Do("show T-ShirtPocket");
		Assert.Contains("T-ShirtPocket active=True tag=EnabledItem", shirt);
		Assert.Contains("materials=T-ShirtPocketMain:Color2,T-ShirtPocketSecond:Color5,T-ShirtPocketLogo:Logo2", shirt);
		// Wearing the Pocket type must switch the Plain variant off, not just add a second shirt.
		Assert.Contains("T-ShirtPlain active=False", play.Do("show T-ShirtPlain"));
	}

	[Fact]
	public void AnAccessoryIsBoughtUnequippedAndEquippedAgain()
	{
		Play play = Play.WithMoney(1000);
		play.Do("click Upgrade character", "click Character", "click Clothing", "click Accessories", "click Glasses", "click 1107 198");
		Assert.Contains("Are you sure you want to buy this accessory for 150 dollars?", play.Do("click Buy", "screen"));
		play.Do("click Yes");
		Assert.Contains("GlassesShades active=True tag=EnabledItem", play.Do("show GlassesShades"));
		Assert.Contains("GlassesShades active=False", play.Do("click Unequip", "show GlassesShades"));
		// Unequip writes 0 to the first accessory slot at once, before any restart.
		Assert.Equal(0, Play.Saved.CurrentAppearance.AccessoriesEnabled[0]);
		// Equipping again means the restart checks the equipped state, not the unequipped one.
		play.Do("click Glasses", "click Equip");
		play = play.Restart();
		// Only the single purchase is charged, 1000 − 150 = 850, so Unequip and Equip are free.
		Assert.Equal(850, Play.Saved.Money);
		Assert.Equal("0:2:1,2:0;", Play.Saved.BoughtAccessories[0]);
		string glasses = play.Do("show GlassesShades");
		Assert.Contains("GlassesShades active=True tag=EnabledItem", glasses);
		Assert.Contains("materials=GlassesShadesMain:Color1,GlassesShadesSecond:Color2", glasses);
	}

	[Fact]
	public void AHairCutAndAHairColourAreBoughtAndKept()
	{
		Play play = Play.WithMoney(2000);
		play.Do("click Upgrade character", "click Character", "click Hair", "click Hair Cut", "click Mohawk");
		Assert.Contains("Are you sure you want to buy this hair cut for 800 dollars?", play.Do("click Buy", "screen"));
		// Back to the hair page, then the last swatch: three colours on.
		play.Do("click Yes", "click YellowClose", "click Hair Color", "click 1134 391");
		Assert.Contains("Are you sure you want to buy this hair color for 300 dollars?", play.Do("click Color", "screen"));
		play.Do("click Yes");
		play = play.Restart();
		// Both purchases are charged: 2000 − 800 − 300 = 900.
		Assert.Equal(900, Play.Saved.Money);
		string hair = play.Do("show HairMohawk", "show HairShort");
		Assert.Contains("HairMohawk active=True tag=EnabledItem", hair);
		Assert.Contains("materials=HairMohawkHair:HairRed", hair);
		Assert.Contains("HairShort active=False", hair);
	}

	[Fact]
	public void ABikePartIsBoughtAndOwnedPartsAreEquippedForFree()
	{
		Play play = Play.WithMoney(1000);
		play.Do("click Upgrade character", "click Bike", "click Bike Parts", "click Handlebar", "click Handlebar 3");
		Assert.Contains("Are you sure you want to buy this Handlebar for 600 dollars?", play.Do("click Buy", "screen"));
		// Handlebar 1 is already owned, so Equip switches to it with no confirmation.
		play.Do("click Yes", "click Handlebar 1", "click Equip");
		Assert.Contains("Handlebar1 active=True tag=EnabledItem", play.Do("show Handlebar1"));
		Assert.Equal(0, Play.Saved.CurrentBike.BikeSteer);
		play.Do("click Handlebar 3", "click Equip");
		play = play.Restart();
		// Only Handlebar 3 was paid for, 1000 − 600 = 400; the two Equips cost nothing.
		Assert.Equal(400, Play.Saved.Money);
		Assert.Equal("0-2;", Play.Saved.BoughtBikeParts);
		Assert.Contains("Handlebar3 active=True tag=EnabledItem", play.Do("show Handlebar3"));
		Assert.Contains("Handlebar1 active=False", play.Do("show Handlebar1"));
	}

	[Fact]
	public void TheFrameIsPaintedAtThreeTimesTheColourPrice()
	{
		Play play = Play.WithMoney(1000);
		// The last swatch: colour 3, which costs 150.
		play.Do("click Upgrade character", "click Bike", "click Paint Bike", "click Frame", "click 1134 391");
		// The frame costs three times the colour's price: 3 × 150 = 450, which leaves 1000 − 450 =
		// 550.
		Assert.Contains("Are you sure you want paint this bike part for 450 dollars?", play.Do("click Paint", "screen"));
		play.Do("click Yes");
		play = play.Restart();
		Assert.Equal(550, Play.Saved.Money);
		Assert.Equal(3, Play.Saved.CurrentBike.BikeMainTubeColor);
		Assert.Contains("materials=FrontTube1Paint:Color3", play.Do("show FrontTube1"));
		Assert.Contains("materials=MainTube1Paint:Color3", play.Do("show MainTube1"));
		// Only the frame tubes take the paint; the handlebar keeps Color0.
		Assert.Contains("materials=Handlebar1Paint:Color0", play.Do("show Handlebar1"));
	}

	[Fact]
	public void EquippingAnOwnedShirtBringsBackItsLogo()
	{
		Play play = Play.WithMoney(5000);
		play.Do("click Upgrade character", "click Character", "click Clothing", "click Shirts", "click T-Shirt");
		// A Pocket T-shirt with the third logo, then a hoodie instead.
		play.Do("click 1107 198", "click 834 470", "click Buy", "click Yes", "click YellowClose");
		play.Do("click Hoodie", "click Buy", "click Yes", "click YellowClose");
		// Once the hoodie is worn, the owned T-shirt offers Equip instead of Buy.
		Assert.Contains("Button \"Equip\"", play.Do("click T-Shirt", "screen"));
		play.Do("click Equip");
		play = play.Restart();
		// 5000 − 4300 = 700 is spent on the two purchases, and Equip adds no charge.
		Assert.Equal(4300, Play.Saved.Money);
		// The saved logo index 2 matches the Logo2 material shown on the shirt.
		Assert.Equal(2, Play.Saved.CurrentAppearance.ShirtLogo);
		Assert.Contains("T-ShirtPocketLogo:Logo2", play.Do("show T-ShirtPocket"));
	}

	[Fact]
	public void PantsBoughtAfterALogoShirtAreOwnedAndNotSoldAgain()
	{
		Play play = Play.WithMoney(5000);
		play.Do("click Upgrade character", "click Character", "click Clothing", "click Shirts", "click T-Shirt");
		play.Do("click 1107 198", "click 834 470", "click Buy", "click Yes", "click YellowClose", "click YellowClose");
		// The worn slim jeans one colour on, bought: now worn, so nothing to buy or equip.
		play.Do("click Pants", "click Jeans", "click 1210 284", "click Buy", "click Yes");
		// Buy turns disabled right after the purchase because the bought jeans are now the ones
		// worn.
		Assert.Contains("Button \"Buy\" 966,626 147x58 disabled", play.Screen());
		play = play.Restart();
		play.Do("click Upgrade character", "click Character", "click Clothing", "click Pants", "click Jeans");
		// One colour on and back to the colour bought.
		string screen = play.Do("click 1210 284", "wait 0.3", "click 608 284", "screen");
		Assert.Contains("Button \"Buy\" 966,626 147x58 disabled", screen);
		Assert.DoesNotContain("Label \"-300\"", screen);
	}
}
