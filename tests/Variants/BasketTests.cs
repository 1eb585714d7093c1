/*
 * Checks the basket variant: the classic ground slab is turned off, the toaster blockers are on,
 * the spare sphere colliders follow the toasters, and a goal counts only when the ball passes down
 * through the basket trigger. The setup callback passed to Rig.Start builds these scene parts
 * before the variant runs.
 */
using UnityEngine;
using Xunit;
using static Parts;

namespace VariantTests
{
	public class BasketTests : World
	{
		[Fact]
		public void TheBasketCountsTheBallOnlyWhenItDropsInFromAbove()
		{
			BasketGoalCollider basket = null;
			var a = Rig.Start<MatchVariantBasket>(out var v, (_, b) =>
			{
				b.defaultGroundSlab = false;
				b.toasterColliders = new SphereCollider[5];
				for (int i = 0; i < 5; i++)
					b.toasterColliders[i] = Rig.Part<SphereCollider>(b, "Toaster Sphere");
				b.toasterBlockers = new Collider2D[] { Box(Go("Blocker", b.mainContainer.transform), 1f, 1f) };
				var go = Go("Right Basket", b.mainContainer.transform, 5f, 4f);
				Box(go, 1.5f, 0.4f, 0f, true);
				go.AddComponent<Goal>().goalOppositeTeam = PlayerTeam.LeftTeam;
				basket = go.AddComponent<BasketGoalCollider>();
			});
			basket.ball = a.ball;
			Assert.False(a.terrain.classicGroundSlab.gameObject.activeSelf);
			Assert.True(v.toasterBlockers[0].gameObject.activeSelf);
			Rig.Run(0.1f);
			// The spheres follow the toasters; the one left over is parked out of play.
			Assert.Equal(a.toasters[2].transform.position + Vector3.up, v.toasterColliders[2].transform.position);
			Assert.Equal(999f, v.toasterColliders[4].transform.position.x);

			int ballGoals = 0;
			a.ball.OnGoal += () => ballGoals++;
			a.ball.Show();
			a.ball.rb2d.gravityScale = 0f;
			// With gravity off the ball moves straight up through the basket at (5, 4), from y 3
			// to above 5, and scores nothing. Sent back down through it, the ball gives one burner
			// point and one OnGoal event.
			a.ball.rb2d.position = new Vector2(5f, 3f);
			a.ball.rb2d.velocity = new Vector2(0f, 6f);
			Rig.Run(0.5f);
			Assert.True(a.ball.transform.position.y > 5f);
			Assert.Equal((0, 0), (Match.ScoreBurners, ballGoals));

			a.ball.rb2d.velocity = new Vector2(0f, -6f);
			Rig.Run(0.5f);
			Assert.Equal((1, 1), (Match.ScoreBurners, ballGoals));

			Rig.Stopped(a, v);
		}
	}
}
