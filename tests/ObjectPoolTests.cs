// The pool through a caller: each Spawn hands out a new copy of the prefab as it stands, which sets
// itself up in its own Start, so a coin drop pays what it was dropped with.
using UnityEngine;
using Xunit;

public class ObjectPoolTests : StandInTest
{
	[Fact]
	public void TwoCoinDropsInARowPayWhatEachWasDroppedWith()
	{
		// The Item Database drops coins and shows the gold numbers.
		GameObject Data = Root("Item Database", "Item Database");
		Data.AddComponent<AudioSource>();
		NumberersSpawnerScr Numbers = Data.AddComponent<NumberersSpawnerScr>();
		Numbers.Values.AddRange(new[] { new FloatsBuilder(), new FloatsBuilder(), new FloatsBuilder() });
		Numbers.NumberFabs = new Component[10];
		for (int i = 0; i < 10; i++)
		{
			Numbers.NumberFabs[i] = StandIn.NewPrefab("Number " + i).transform;
		}
		Numbers.CoinAnims.Add(new StringsBuilder("", "Copper Coin"));
		GameObject Coin = StandIn.NewPrefab("Coin Drop");
		Coin.AddComponent<BoxCollider>();
		Coin.AddComponent<Rigidbody>();
		Coin.AddComponent<MeshRenderer>();
		Coin.AddComponent<AudioSource>();
		Coin.AddComponent<tk2dSpriteAnimator>();
		Coin.AddComponent<CoinMoneyYieldScript>();
		Numbers.CoinDropFab = Coin.transform;
		// The coins land on a floor, out of the reach of the player, who stands on it further on until
		// it steps onto them.
		GameObject Floor = Root("Floor", "Floor");
		Floor.AddComponent<BoxCollider>().size = new Vector3(24f, 1f, 4f);
		Floor.transform.position = new Vector3(0f, -1f, 0f);
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Character_Follow>().enabled = false;
		GameObject Player = Root("Main Character(Clone)", "Player");
		Player.transform.position = new Vector3(10f, 0f, 0f);
		Player.AddComponent<BoxCollider>();
		Player.AddComponent<Rigidbody>();
		Player.AddComponent<Explore_Movement>().enabled = false;
		PlayerPurseScript Purse = Player.AddComponent<PlayerPurseScript>();
		Wake(Data, Floor, Cam, Player);

		foreach (int Value in new[] { 5, 50 })
		{
			int Before = Purse.PlayerMoney;
			Numbers.SpawnCoinDropM(Vector3.zero, Value);
			StandIn.Step(1f / 60f);
			CoinMoneyYieldScript Dropped = GameObject.Find("Coin Drop(Clone)").GetComponent<CoinMoneyYieldScript>();
			Assert.True(Dropped.GetComponent<Collider>().enabled);
			Assert.True(Dropped.GetComponent<MeshRenderer>().enabled);
			Player.transform.position = new Vector3(0.9f, 0f, 0f);
			StandIn.Step(1f / 60f);
			Assert.Equal(Before + Value, Purse.PlayerMoney);
			Player.transform.position = new Vector3(10f, 0f, 0f);
			Run(2.1f);
			Assert.False(Dropped);
		}
		Assert.Empty(StandIn.Errors);
	}
}
