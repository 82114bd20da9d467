/*
 * Feeds OnTriggerEnter to Teach triggers through SendMessage and checks which PopBubble appears.
 * Each bubble sits under a named button object below the level camera. Bubbles are built inactive,
 * so a bubble that is active afterwards shows that Teach turned it on. The static current teach
 * type carries from one trigger to the next and is cleared by the reset calls.
 */
using UnityEngine;
using Xunit;

// Tutorial bubbles: Teach triggers entered by the character's HitBox, as the physics sends it.
public class TeachTests
{
	readonly Collider hitBox;
	GameObject cam;

	public TeachTests()
	{
		World.NewScene();
		hitBox = World.Character();
	}

	void Level(int levelNum)
	{
		// Keeps the camera child so that button objects can be made under it.
		World.Level(levelNum, levelBase => cam = levelBase.transform.Find("tk2dCamera").gameObject);
	}

	static PopBubble Bubble(GameObject button)
	{
		GameObject go = World.Make("PopBubble", button);
		PopBubble bubble = go.AddComponent<PopBubble>();
		bubble.text = World.Make("text", go).AddComponent<tk2dTextMesh>();
		bubble.arrow = World.Make("arrow", go).transform;
		bubble.blackBack = World.Make("blackBack", go);
		go.SetActive(false);
		return bubble;
	}

	static GameObject Trigger(Teach.TeachType type)
	{
		GameObject go = World.Make("teach_" + type);
		go.AddComponent<Teach>().teachType = type;
		go.SetActive(true);
		return go;
	}

	[Theory]
	[InlineData(-1, false)]
	[InlineData(0, true)]
	public void BubbleShowsOnceOnTheCharactersEntryAndTheTutorialResetsThePreviousOne(int levelNum, bool previousStays)
	{
		Level(levelNum);
		// The right bubble goes under ControlButtons/right and the jump bubble under
		// ControlButtons2/jump.
		PopBubble right = Bubble(World.Make("right", World.Make("ControlButtons", cam)));
		PopBubble jump = Bubble(World.Make("jump", World.Make("ControlButtons2", cam)));
		GameObject teachRight = Trigger(Teach.TeachType.right), teachJump = Trigger(Teach.TeachType.jump);

		// A collider other than the HitBox must not show the bubble.
		teachRight.SendMessage("OnTriggerEnter", teachJump.AddComponent<Collider>());
		Assert.False(right.gameObject.activeSelf);
		teachRight.SendMessage("OnTriggerEnter", hitBox);
		Assert.True(right.gameObject.activeSelf);
		Assert.Equal("TAP TO RUN RIGHT!", right.text.text);
		// The right arrow is flipped with x scale -1, while the jump arrow keeps 1.
		Assert.Equal(-1, right.arrow.localScale.x);
		Assert.True(right.blackBack.activeSelf);
		Assert.Same(right.transform.parent, right.blackBack.transform.parent);

		teachJump.SendMessage("OnTriggerEnter", hitBox);
		// On level -1 the right bubble hides when jump shows; on level 0 it stays up.
		Assert.Equal(previousStays, right.gameObject.activeSelf);
		Assert.True(jump.gameObject.activeSelf);
		Assert.Equal(1, jump.arrow.localScale.x);
		right.gameObject.SetActive(false);
		// A trigger that has already fired does not show its bubble again.
		teachRight.SendMessage("OnTriggerEnter", hitBox);
		Assert.False(right.gameObject.activeSelf);

		// Resetting a type other than the current one leaves the jump bubble alone.
		Teach.TryToReset(Teach.TeachType.right);
		Assert.True(jump.gameObject.activeSelf);
		Teach.TryToReset(Teach.TeachType.jump);
		Assert.Equal(previousStays, jump.gameObject.activeSelf);
		Teach.ResetCurrentTeachType();
		Assert.False(jump.gameObject.activeSelf);
		Assert.Equal(Teach.TeachType.none, Teach.sCurrentTeachType);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PropBubbleOnlyWhileThePocketCountShows(bool countShows)
	{
		Level(-1);
		GameObject props = World.Make("Prop_buttons", cam);
		// Only the active state of the pocket's num child decides whether the prop bubble shows.
		World.Make("num", World.Make("pocket", props)).SetActive(countShows);
		PopBubble bubble = Bubble(props);
		Trigger(Teach.TeachType.prop).SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(countShows, bubble.gameObject.activeSelf);
	}
}
