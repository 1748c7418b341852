// Pooled effects: a clone goes back to its pool and comes out again with its OnEnable run anew.
using UnityEngine;
using Xunit;

public class ObjectPoolTests : StandInTest
{
	[Fact]
	public void ARecycledParticleFabIsSpawnedAgainAndPlaysAgain()
	{
		GameObject prefab = StandIn.NewPrefab("Dust Fab");
		prefab.AddComponent<ParticleSystem>();
		ParticlerRecicleScr fab = prefab.AddComponent<ParticlerRecicleScr>();
		fab.LifeTimer = 0.5f;
		ObjectPool.CreatePool(fab);

		ParticlerRecicleScr first = ObjectPool.Spawn(fab, new Vector3(1f, 2f, 0f));
		StandIn.Step(1f / 60f);
		Assert.Equal("Dust Fab(Clone)", first.name);
		Assert.True(first.GetComponent<ParticleSystem>().isPlaying);
		Run(0.6f);
		Assert.False(first.gameObject.activeSelf);

		ParticlerRecicleScr second = ObjectPool.Spawn(fab, new Vector3(5f, 0f, 0f));
		Assert.Same(first, second);
		Assert.True(second.gameObject.activeSelf);
		Assert.Equal(5f, second.transform.position.x);
		Assert.True(second.GetComponent<ParticleSystem>().isPlaying);
		Run(0.3f);
		Assert.True(second.gameObject.activeSelf);
	}
}
