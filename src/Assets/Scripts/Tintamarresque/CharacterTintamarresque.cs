/*
 * Moves one Spine-animated character between stools by combining DOTween position tweens with
 * Spine animation changes. Init walks it to its default stool's stand position. When that walk
 * ends, it chains the mini-game's InitCharacter, then InitCharactersPositions, then enables the
 * tutorial and scroll dragging. MoveTo picks a route from the current and target states (floor to
 * floor, floor to stool, stool to floor, stool to stool). Each route ends by idling, applying the
 * target's flip, recording the stool and calling InitCharacter with the caller's delegate.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

[RequireComponent(typeof(SkeletonAnimation))]
public class CharacterTintamarresque : MonoBehaviour {

	int m_ID;
	public int id{
		get{ return m_ID; }
		set{ m_ID = value; }
	}

	/// <summary>
	/// MoveTo sets this at the end of the call, before any tween has finished.
	/// </summary>
	TintamarresqueState m_CurrentState;
	public TintamarresqueState currentState{
		get{ return m_CurrentState; }
		set{ m_CurrentState = value; }
	}

	[SerializeField]
	SkeletonAnimation m_AnimationController;
	public SkeletonAnimation animationController{
		get{ return m_AnimationController; }
	}

	/// <summary>
	/// The two stool-leaving branches of MoveTo read this stool's jump position, so they need an
	/// earlier MoveTo to have finished and set it.
	/// </summary>
	TintamarresqueStool m_CurrentStool;

	/// <summary>
	/// Init uses this as an index into MiniGameTintamarresque.instance.stools, so it must be in
	/// range there.
	/// </summary>
	[SerializeField]
	int m_DefaultStool;

	public void Init(int id){
		m_ID = id;
		// The skeleton is initialized here so InitDefaultPosition can set animations on its state.
		m_AnimationController.Initialize (false);
		InitDefaultPosition (MiniGameTintamarresque.instance.stools [m_DefaultStool].standPosition);
	}

	public void InitDefaultPosition(Vector3 position){
		m_AnimationController.state.SetAnimation (0, "WalkFast", true);
		// The duration is half the distance, so speed is a constant 2 units per second with linear
		// ease: a 4-unit walk takes 2 seconds.
		transform.DOLocalMove (position, Vector2.Distance (transform.position, position) * 0.5f)
			.SetEase (Ease.Linear)
			.OnComplete (() => {
				m_AnimationController.state.SetAnimation (0, "Idle", true);
				MiniGameTintamarresque.instance.InitCharacter(
					()=>{
						MiniGameTintamarresque.instance.InitCharactersPositions(
							()=>{
								MiniGameTintamarresque.instance.EnableTutorial();
								MiniGameTintamarresque.instance.scrollRect.dragAllow = true;
							}
						);
					}
				);
			});
	}

	public void MoveTo (TintamarresqueStool stool, TintamarresqueStateObject stateObject, MiniGameTintamarresque.CharacterDelegate characterDelegate = null) {
		// The branch is chosen from the state before the move and the state the target object asks
		// for.
		if (m_CurrentState == TintamarresqueState.OnFloor && stateObject.state == TintamarresqueState.OnFloor) {
			// The character faces right when the stool is at or right of it, and is flipped to
			// face left otherwise.
			if (stool.transform.position.x >= transform.position.x)
				m_AnimationController.skeleton.FlipX = false;
			else
				m_AnimationController.skeleton.FlipX = true;
			m_AnimationController.state.SetAnimation (0, "WalkFast", true);
			transform.DOLocalMove (stool.standPosition, Vector2.Distance (transform.position, stool.standPosition) * 0.5f)
				.SetEase (Ease.Linear)
				.OnComplete (() => {
					m_AnimationController.state.SetAnimation(0, "Idle", true);
					// The final facing comes from the target object and overrides the walking
					// direction.
					m_AnimationController.skeleton.FlipX = stateObject.flip;
					m_CurrentStool = stool;
					MiniGameTintamarresque.instance.InitCharacter(characterDelegate);
				});
		} else if (m_CurrentState == TintamarresqueState.OnFloor && stateObject.state == TintamarresqueState.Stool) {
			if (stool.transform.position.x >= transform.position.x)
				m_AnimationController.skeleton.FlipX = false;
			else
				m_AnimationController.skeleton.FlipX = true;
			m_AnimationController.state.SetAnimation (0, "WalkFast", true);
			transform.DOLocalMove (stool.jumpPosition, Vector2.Distance (transform.position, stool.jumpPosition) * 0.5f)
				.SetEase (Ease.Linear)
				.OnComplete (() => {
					AudioController.PlaySound("jump_stool");
					m_AnimationController.skeleton.FlipX = false;
					m_AnimationController.state.SetAnimation (0, "JumpStart", false);
					// The 0.45 s delay lets JumpStart play before the body leaves the ground. The
					// true argument makes the delay ignore time scale.
					DOVirtual.DelayedCall (0.45f, () => {
						m_AnimationController.state.AddAnimation(0, "JumpFly", true, 0);
						// X moves over 0.5 s while Y rises one unit in 0.25 s and then drops back
						// in 0.25 s, which traces an arc. JumpEnd and Idle are queued after the
						// current animation.
						transform.DOMoveX (stool.stoolStandPosition.x, 0.5f);
						transform.DOMoveY (stool.stoolStandPosition.y + 1, 0.25f)
						.OnComplete(()=>{
							m_AnimationController.state.AddAnimation(0, "JumpEnd", false, 0);
							transform.DOMoveY (stool.stoolStandPosition.y, 0.25f)
							.OnComplete(()=>{
								m_AnimationController.state.AddAnimation(0, "Idle", true, 0);
								m_AnimationController.skeleton.FlipX = stateObject.flip;
								m_CurrentStool = stool;
								MiniGameTintamarresque.instance.InitCharacter(characterDelegate);
							});
						});
					}, true);
				});
		} else if (m_CurrentState == TintamarresqueState.Stool && stateObject.state == TintamarresqueState.OnFloor) {
			// Leaving a stool always starts facing left, whatever the target's direction.
			m_AnimationController.skeleton.FlipX = true;
			m_AnimationController.state.SetAnimation (0, "JumpStart", false);
			DOVirtual.DelayedCall (0.45f, () => {
				m_AnimationController.state.AddAnimation(0, "JumpFly", true, 0);
				// The character jumps down to the current stool's jump position, then walks to the
				// new stool's stand position.
				transform.DOMoveX (m_CurrentStool.jumpPosition.x, 0.5f);
				transform.DOMoveY (m_CurrentStool.jumpPosition.y + 1, 0.25f)
				.OnComplete(()=>{
					AudioController.PlaySound("jump_stool");
					m_AnimationController.state.AddAnimation(0, "JumpEnd", false, 0);
					transform.DOMoveY (m_CurrentStool.jumpPosition.y, 0.25f)
					.OnComplete(()=>{
						if (stool.transform.position.x >= transform.position.x)
							m_AnimationController.skeleton.FlipX = false;
						else
							m_AnimationController.skeleton.FlipX = true;
						m_AnimationController.state.AddAnimation (0, "WalkFast", true, 0);
						transform.DOLocalMove (stool.standPosition, Vector2.Distance (transform.position, stool.standPosition) * 0.5f)
						.SetEase (Ease.Linear)
						.OnComplete (() => {
							m_AnimationController.state.SetAnimation(0, "Idle", true);
							m_AnimationController.skeleton.FlipX = stateObject.flip;
							m_CurrentStool = stool;
							MiniGameTintamarresque.instance.InitCharacter(characterDelegate);
						});
					});
				});
			}, true);
		} else if (m_CurrentState == TintamarresqueState.Stool && stateObject.state == TintamarresqueState.Stool) {
			// This route jumps down from the current stool, walks to the target stool's jump
			// position, then repeats the floor-to-stool jump up onto it.
			m_AnimationController.skeleton.FlipX = true;
			m_AnimationController.state.SetAnimation (0, "JumpStart", false);
			DOVirtual.DelayedCall (0.45f, () => {
				m_AnimationController.state.AddAnimation(0, "JumpFly", true, 0);
				transform.DOMoveX (m_CurrentStool.jumpPosition.x, 0.5f);
				transform.DOMoveY (m_CurrentStool.jumpPosition.y + 1, 0.25f)
				.OnComplete(()=>{
					m_AnimationController.state.AddAnimation(0, "JumpEnd", false, 0);
					transform.DOMoveY (m_CurrentStool.jumpPosition.y, 0.25f)
					.OnComplete(()=>{
						if (stool.transform.position.x >= transform.position.x)
							m_AnimationController.skeleton.FlipX = false;
						else
							m_AnimationController.skeleton.FlipX = true;
						m_AnimationController.state.AddAnimation (0, "WalkFast", true, 0);
						transform.DOLocalMove (stool.jumpPosition, Vector2.Distance (transform.position, stool.jumpPosition) * 0.5f)
						.SetEase (Ease.Linear)
						.OnComplete (() => {
							m_AnimationController.skeleton.FlipX = false;
							m_AnimationController.state.SetAnimation (0, "JumpStart", false);
							DOVirtual.DelayedCall (0.45f, () => {
								m_AnimationController.state.AddAnimation(0, "JumpFly", true, 0);
								transform.DOMoveX (stool.stoolStandPosition.x, 0.5f);
								transform.DOMoveY (stool.stoolStandPosition.y + 1, 0.25f)
								.OnComplete(()=>{
									m_AnimationController.state.AddAnimation(0, "JumpEnd", false, 0);
									transform.DOMoveY (stool.stoolStandPosition.y, 0.25f)
									.OnComplete(()=>{
										m_AnimationController.state.AddAnimation(0, "Idle", true, 0);
										m_AnimationController.skeleton.FlipX = stateObject.flip;
										m_CurrentStool = stool;
										MiniGameTintamarresque.instance.InitCharacter(characterDelegate);
									});
								});
							}, true);
						});
					});
				});
			}, true);
		}

		// Because this runs at once, a second MoveTo called during the animation picks its branch
		// from the target state.
		m_CurrentState = stateObject.state;
	}

	/// <summary>
	/// This runs the same completion chain as InitDefaultPosition's tween callback: idle, then
	/// InitCharacter, then InitCharactersPositions, then the tutorial and dragging.
	/// </summary>
	void InitComplete () {
		m_AnimationController.state.SetAnimation (0, "Idle", true);
		MiniGameTintamarresque.instance.InitCharacter(
			()=>{
				MiniGameTintamarresque.instance.InitCharactersPositions(
					()=>{
						MiniGameTintamarresque.instance.EnableTutorial();
						MiniGameTintamarresque.instance.scrollRect.dragAllow = true;
					}
				);
			}
		);
	}
}
