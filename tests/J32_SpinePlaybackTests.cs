/*
 * Builds small Spine skeletons from JSON text and plays them through SkeletonAnimation by stepping
 * the engine clock by fixed amounts. The tests check bone poses against hand-computed key and
 * curve values, and check mixing and queueing between animations. They also check that unknown
 * names throw, that atlas pages are matched to materials, and what the goblins and spineboy
 * scripts do on a click. Each test resets the engine itself, and most end by asserting that the
 * log stayed empty.
 */
using System;
using System.Linq;
using Spine;
using UnityEngine;
using Xunit;

// J32 Spine playback: skeletons from short Spine JSON texts, played through SkeletonAnimation on
// the engine stand-in.
public class J32_SpinePlaybackTests {
	// Bone "arm" is set up at x 10, rotation 10. "swing" eases its angle 0 -> 80 along a bezier
	// whose x runs evenly (so y = t^3), slides x 0 -> 40 linearly and holds scale 1 stepped, over
	// one second. "low" and "high" hold angle 0 and 60.
	const string ArmJson = @"{
		""bones"": [ { ""name"": ""root"" }, { ""name"": ""arm"", ""parent"": ""root"", ""x"": 10, ""rotation"": 10 } ],
		""slots"": [ { ""name"": ""arm"", ""bone"": ""arm"", ""attachment"": ""arm"" } ],
		""skins"": { ""default"": { ""arm"": { ""arm"": {} } } },
		""animations"": {
			""swing"": { ""bones"": { ""arm"": {
				""rotate"": [ { ""time"": 0, ""angle"": 0, ""curve"": [ 0.3333333, 0, 0.6666667, 0 ] }, { ""time"": 1, ""angle"": 80 } ],
				""translate"": [ { ""time"": 0, ""x"": 0, ""y"": 0 }, { ""time"": 1, ""x"": 40, ""y"": 0 } ],
				""scale"": [ { ""time"": 0, ""x"": 1, ""y"": 1, ""curve"": ""stepped"" }, { ""time"": 1, ""x"": 2, ""y"": 2 } ]
			} } },
			""low"": { ""bones"": { ""arm"": { ""rotate"": [ { ""time"": 0, ""angle"": 0 }, { ""time"": 1, ""angle"": 0 } ] } } },
			""high"": { ""bones"": { ""arm"": { ""rotate"": [ { ""time"": 0, ""angle"": 60 }, { ""time"": 1, ""angle"": 60 } ] } } }
		}
	}";

	/// <summary>
	/// Puts the skeleton on a fresh GameObject named actor. A skeleton given animationName picks it
	/// up on the next engine step.
	/// </summary>
	static SkeletonAnimation Actor (string json) {
		return Scenes.Skeleton(new GameObject("actor"), json);
	}

	/// <summary>
	/// A click needs a main camera and a collider. The camera is placed 10 units back on z and
	/// looks toward the target at the origin, so a click at the screen's centre lands on the
	/// target's new BoxCollider.
	/// </summary>
	static void Click (GameObject target) {
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		target.AddComponent<BoxCollider>();
		Scenes.ClickAt(Screen.width / 2f, Screen.height / 2f);
	}

	/// <summary>
	/// Lists each slot's attachment in slot order, with "-" for an empty slot. For example,
	/// "goblin/head,dagger,dagger".
	/// </summary>
	static string Shown (Skeleton skeleton) {
		return string.Join(",", skeleton.Slots.Select(s => s.Attachment ?? "-"));
	}

	[Fact]
	public void J32_AnimationNamePosesABoneAlongKeysAndCurveAndLoops () {
		Engine.Reset();
		SkeletonAnimation actor = Actor(ArmJson);
		actor.useAnimationName = true;
		actor.animationName = "swing";
		actor.loop = true;
		Engine.Step(0.25f);
		Engine.Step(0.25f);
		Bone arm = actor.skeleton.FindBone("arm");
		// At 0.5 s the bezier gives 0.5^3 = 0.125 of the 80° swing, which adds 10° to the 10°
		// set-up rotation. The translate adds 40 × 0.5 = 20 to the set-up x of 10.
		Assert.Equal(10 + 80 * 0.125f, arm.Rotation, 2); // half way in time, 1/8 of the way on the curve
		Assert.Equal(10 + 20, arm.X, 2);
		Assert.Equal(1, arm.ScaleX, 2); // stepped: holds the first key
		Engine.Step(0.5f);
		Engine.Step(0.25f); // 1.25 s: a quarter into the second loop
		// At 1.25 s the loop is 0.25 s in, so the curve gives 0.25^3 = 1/64 of 80°, that is 1.25°,
		// and x is 10 + 40 × 0.25 = 20.
		Assert.Equal(10 + 80 / 64f, arm.Rotation, 2);
		Assert.Equal(10 + 10, arm.X, 2);
		Assert.Empty(Engine.Log);
	}

	[Fact]
	public void J32_ChangingAnimationBlendsOverItsMixOnly () {
		Engine.Reset();
		SkeletonAnimation actor = Actor(ArmJson);
		actor.skeletonDataAsset.GetAnimationStateData().SetMix("low", "high", 0.5f);
		actor.useAnimationName = true;
		actor.animationName = "low";
		Engine.Step(0.25f);
		Bone arm = actor.skeleton.FindBone("arm");
		// The result is the set-up rotation of 10 plus the 0° that "low" holds.
		Assert.Equal(10, arm.Rotation, 2);
		actor.animationName = "high";
		Engine.Step(0.25f); // half the mix
		// Halfway through the 0.5 s mix, the angle is 10 + 0.5 × 60 = 40.
		Assert.Equal(40, arm.Rotation, 2);
		Engine.Step(0.25f);
		// Once the mix has finished, "high" applies fully: 10 + 60 = 70.
		Assert.Equal(70, arm.Rotation, 2);
		actor.animationName = "low"; // no mix set for high -> low: switches at once
		Engine.Step(0.25f);
		Assert.Equal(10, arm.Rotation, 2);
		Assert.Empty(Engine.Log);
	}

	[Fact]
	public void J32_AddAnimationQueuesAndUnknownNamesThrow () {
		Engine.Reset();
		SkeletonAnimation actor = Actor(ArmJson);
		// No animation name is set, so the state starts out with nothing playing.
		Engine.Step(0.25f);
		Spine.AnimationState state = actor.state;
		state.AddAnimation("low", false); // nothing plays: starts at once
		Assert.Equal("low", state.Animation.Name);
		state.AddAnimation("high", false);
		Engine.Step(0.5f);
		Assert.Equal("low", state.Animation.Name);
		Engine.Step(0.5f); // "low" ends at 1 s
		Assert.Equal("high", state.Animation.Name);
		// 10 set-up plus the 60° that "high" holds. No mix was set for low → high, so nothing
		// blends.
		Assert.Equal(70, actor.skeleton.FindBone("arm").Rotation, 2);

		// Looking up a missing name returns null. The state, mix, skin and attachment calls below
		// instead throw ArgumentException for an unknown animation, skin, attachment or slot.
		Assert.Null(actor.skeleton.Data.FindAnimation("fly"));
		Assert.Throws<ArgumentException>(() => state.SetAnimation("fly", true));
		Assert.Throws<ArgumentException>(() => state.AddAnimation("fly", true));
		Assert.Throws<ArgumentException>(() => actor.skeletonDataAsset.GetAnimationStateData().SetMix("low", "fly", 1));
		Assert.Throws<ArgumentException>(() => actor.skeleton.SetSkin("fly"));
		Assert.Throws<ArgumentException>(() => actor.skeleton.SetAttachment("arm", "fly"));
		Assert.Throws<ArgumentException>(() => actor.skeleton.SetAttachment("fly", null));
	}

	[Fact]
	public void J32_AtlasPagesGetTheMaterialOfTheirTexture () {
		Engine.Reset();
		Material small = new Material { mainTexture = new Texture2D(64, 32) { name = "hero" } };
		Material big = new Material { mainTexture = new Texture2D(128, 128) { name = "hero2" } };
		AtlasAsset atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
		// The materials are listed in the opposite order to the atlas pages. The assertions show
		// that each page gets the material whose texture name matches the page's file name, not
		// the material at its index.
		atlasAsset.materials = new Material[] { big, small };
		atlasAsset.atlasFile = new TextAsset { text =
			"\nhero.png\nformat: RGBA8888\nfilter: Linear,Linear\nrepeat: none\nhead\n  rotate: false\n  xy: 2, 2\n" +
			"\nhero2.png\nsize: 128,128\nformat: RGBA8888\nfilter: Linear,Linear\nrepeat: none\narm\n  rotate: true\n  xy: 0, 0\n" };
		Atlas atlas = atlasAsset.GetAtlas();
		Assert.Equal(new[] { "hero.png", "hero2.png" }, atlas.Pages.Select(p => p.name));
		Assert.Same(small, atlas.Pages[0].rendererObject);
		// The first page's text has no size line, yet its width and height match its material's
		// 64×32 texture.
		Assert.Equal(64, atlas.Pages[0].width);
		Assert.Equal(32, atlas.Pages[0].height);
		Assert.Same(big, atlas.Pages[1].rendererObject);
	}

	[Fact]
	public void J32_ClickingGoblinsSwapsSkinAndHandItems () {
		Engine.Reset();
		SkeletonAnimation goblins = Actor(@"{
			""bones"": [ { ""name"": ""root"" } ],
			""slots"": [
				{ ""name"": ""head"", ""bone"": ""root"", ""attachment"": ""head"" },
				{ ""name"": ""left hand item"", ""bone"": ""root"", ""attachment"": ""dagger"" },
				{ ""name"": ""right hand item"", ""bone"": ""root"", ""attachment"": ""dagger"" } ],
			""skins"": {
				""default"": { ""left hand item"": { ""dagger"": {}, ""spear"": {} }, ""right hand item"": { ""dagger"": {} } },
				""goblin"": { ""head"": { ""head"": { ""name"": ""goblin/head"" } } },
				""goblingirl"": { ""head"": { ""head"": { ""name"": ""goblingirl/head"" } } } },
			""animations"": { ""walk"": {} }
		}");
		goblins.gameObject.AddComponent<Goblins>();
		Engine.Step();
		// The default skin has no head attachment, so the head slot starts empty while both hands
		// show the dagger.
		Assert.Equal("-,dagger,dagger", Shown(goblins.skeleton));
		Click(goblins.gameObject);
		// The first click switches to the goblingirl skin, puts the spear in the left hand and
		// empties the right hand. The second click returns to the goblin skin with both daggers.
		Assert.Equal("goblingirl/head,spear,-", Shown(goblins.skeleton));
		Click(goblins.gameObject);
		Assert.Equal("goblin/head,dagger,dagger", Shown(goblins.skeleton));
		Assert.Empty(Engine.Log);
	}

	[Fact]
	public void J32_ClickingSpineboyJumpsThenWalksAgain () {
		Engine.Reset();
		SkeletonAnimation spineboy = Actor(@"{
			""bones"": [ { ""name"": ""root"" }, { ""name"": ""hip"", ""parent"": ""root"" } ],
			""animations"": {
				""walk"": { ""bones"": { ""hip"": { ""rotate"": [ { ""time"": 0, ""angle"": 0 }, { ""time"": 1, ""angle"": 30 } ] } } },
				""jump"": { ""bones"": { ""hip"": { ""translate"": [ { ""time"": 0, ""x"": 0, ""y"": 0 }, { ""time"": 0.5, ""x"": 0, ""y"": 50 } ] } } }
			}
		}");
		spineboy.gameObject.AddComponent<Spineboy>();
		Engine.Step();
		Assert.Equal("walk", spineboy.state.Animation.Name);
		Click(spineboy.gameObject);
		Assert.Equal("jump", spineboy.state.Animation.Name);
		// Half a second is the length of "jump", so by then the walk is back and set to loop.
		Engine.Run(0.5f);
		Assert.Equal("walk", spineboy.state.Animation.Name);
		Assert.True(spineboy.state.Loop);
		Assert.Empty(Engine.Log);
	}
}
