/*
 * Keeps a stack of back-key actions, each tagged with a scene state, and on a key press runs the
 * top action without removing it. When a scene loads, a default action is added. On Map, that
 * action either replaces the whole stack with one that only logs a message, or returns to the main
 * menu. On Game, it returns to the map. Other code adds and removes actions through the public
 * push and remove methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackKeyPressHandler : LifetimeKeyPressHandler<Stack>
{
	public bool enableBackToMainMenu;

	public enum State
	{
		MainMenu,
		Map,
		Game,
		Window,
		MiniGame
	}

	public class Info
	{
		public Info(OnKeyPressed action, State state)
		{
			this.action = action;
			this.state = state;
		}

		public OnKeyPressed action { get; private set; }

		public State state { get; private set; }
	}

	private State currentLoadedLevel;

	public static void ForbidEscapeButton()
	{
		Debug.Log("Cant escape from this");
	}

	protected override void Awake()
	{
		base.Awake();
		GlobalVar.backKeyPressHandler = this;
	}

	private void Start()
	{
		currentLoadedLevel = State.MainMenu;
		// The base Update ignores the key until this flag is set.
		isKeyActive = true;
	}

	private void OnLevelWasLoaded(int level)
	{
		string loadedLevelName = Application.loadedLevelName;
		if (loadedLevelName.Equals("Map"))
		{
			if (!enableBackToMainMenu)
			{
				// Clearing drops every earlier action, including any one from Game.
				onKeyPressFunc.Clear();
				PushListener(() => Debug.Log("Cant go back to main menu."), State.Map);
			}
			else
			{
				PushListener(() =>
				{
					LoadingScreenManager.Activate();
					Application.LoadLevel("TransferToMainMenu");
				}, State.Map);
			}
			currentLoadedLevel = State.Map;
		}
		else if (loadedLevelName.Equals("Game"))
		{
			// When Game loads again while already in Game, whatever is on top is popped first, so
			// map-return actions do not pile up.
			if (currentLoadedLevel == State.Game)
			{
				RemoveListener();
			}

			PushListener(() =>
			{
				LoadingScreenManager.Activate();
				Application.LoadLevel("TransferToMap");
			}, State.Game);
			currentLoadedLevel = State.Game;
		}
	}

	protected override void handleButtonPress()
	{
		// Peek leaves the action on the stack, so repeated presses run it again. On an empty
		// stack, Peek throws InvalidOperationException.
		Info task = PeekListener();
		task.action();
	}

	public void PushListener(OnKeyPressed onKeyPressed, State state)
	{
		onKeyPressFunc.Push(new Info(onKeyPressed, state));
	}

	public void RemoveListener()
	{
		onKeyPressFunc.Pop();
	}

	private Info PopListener()
	{
		return (Info) onKeyPressFunc.Pop();
	}

	private Info PeekListener()
	{
		return (Info) onKeyPressFunc.Peek();
	}
}
