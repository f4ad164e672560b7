/*
 * Records async undo/redo callbacks grouped by the configuration's undo revision number, and
 * replays a revision's callbacks when the app moves between revisions. RegisterUndoRedoAction
 * first lets PrepareRevision pick or reset the list for the current revision, then appends to it.
 * UndoAsync and RedoAsync both replay through ExecuteRevisionActionChange, which then moves
 * Revision. A ClearRedoMessage drops every revision above the one it carries, and CleanUp drops
 * them all.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Scoping;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using System.Threading.Tasks;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Panther.Core.Services;

public class UndoRedoProvider : ObservableObject, IUndoRedoProvider
{
	private MvxSubscriptionToken _clearRedoToken;

	[MvvmCross.IoC.MvxInject]
	public IConfigurationService ConfigurationService { get; set; }

	[MvvmCross.IoC.MvxInject]
	public IMvxMessenger Messenger { get; set; }
	public int Revision { get; set; }
	/// <summary>
	/// Maps each revision number to the callbacks captured while it was current; one list serves
	/// the whole revision.
	/// </summary>
	public readonly Dictionary<int, List<Func<Task>>> Revisions = new();

	public UndoRedoProvider(IConfigurationService configurationService, IMvxMessenger messenger)
	{
		ConfigurationService = configurationService;
		Messenger = messenger;
		Initialise();
	}
	public void Initialise()
	{
		_clearRedoToken = Messenger?.Subscribe<ClearRedoMessage>(OnClearRedo);
	}
	public void CleanUp()
	{
		Messenger?.UnsubscribeGuarded(ref _clearRedoToken);
		// The spread copies the entries first, because ClearHistory removes from Revisions while
		// looping and enumerating the live dictionary would throw.
		ClearHistory([.. Revisions]);
	}
	private void OnClearRedo(ClearRedoMessage obj)
	{
		// ToList materialises the matches before removal for the same reason; with message
		// Revision 3, keys 4 and 5 go and 3 stays.
		var entriesToDelete = Revisions.Where(x => x.Key > obj.Revision).ToList();
		ClearHistory(entriesToDelete);
		"UNDO".TaggedTrace($"Removed actions for Revisions > {obj.Revision}");
	}
	private void ClearHistory(List<KeyValuePair<int, List<Func<Task>>>> entriesToDelete)
	{
		foreach (var revision in entriesToDelete)
		{
			revision.Value.Clear();
			_ = Revisions.Remove(revision.Key);
		}
	}
	private void PrepareRevision()
	{
		// The poke is not awaited; the revision is read straight after it.
		_ = (ConfigurationService.Configuration?.Undo.PokeAsync());

		int newRevision = ConfigurationService.Configuration?.Undo.Revision ?? 0;

		// Several registrations within one revision share one list; a fresh one is started only
		// on a change of revision or when the revision has no list yet.
		if (Revision == newRevision && Revisions.ContainsKey(newRevision))
		{
			return;
		}

		Revision = newRevision;

		"UNDO".TaggedTrace($"Creating new revision {newRevision} for action collection.");
		// Revision changed but a list is still stored under this number, so it is emptied and
		// reused and its stale callbacks are not replayed.
		if (Revisions.TryGetValue(newRevision, out var actions))
		{
			actions.Clear();
			return;
		}
		Revisions[newRevision] = [];
	}
	public void RegisterUndoRedoAction(Func<Task> action)
	{
		PrepareRevision();
		int newRevision = ConfigurationService.Configuration?.Undo.Revision ?? 0;
		"UNDO".TaggedTrace($"UndoRedo adding {action.Target} {action.GetInvocationList().FirstOrDefault()} to {newRevision}");
		// Relies on PrepareRevision having created the entry for this same revision value; with no
		// configuration both read 0.
		Revisions[newRevision].Add(action);
	}
	public async Task UndoAsync(int newRevision)
	{
		"UNDO".TaggedTrace($"Undo actions for Revision {newRevision}");
		await ExecuteRevisionActionChange(newRevision);
	}
	public async Task RedoAsync(int newRevision)
	{
		"UNDO".TaggedTrace($"Redo actions for Revision {newRevision}");
		await ExecuteRevisionActionChange(newRevision);
	}
	private async Task ExecuteRevisionActionChange(int newRevision)
	{
		// Going back runs the current revision's list and going forward runs the target's: from 5,
		// undo to 4 runs list 5, and redo back to 5 also runs list 5.
		await ExecuteActions(newRevision < Revision ? Revision : newRevision);
		Revision = newRevision;
	}
	private async Task ExecuteActions(int revision)
	{
		if (Revisions.TryGetValue(revision, out var actions))
		{
			// Callbacks run one after another, each awaited, inside a SuspendUndoCapturing scope
			// on the configuration that ends when all finish or one throws.
			using (var _ = new SuspendUndoCapturing(ConfigurationService.Configuration))
			{
				foreach (var action in actions)
				{
					"UNDO".TaggedTrace($"**************UndoRedo action executing {action.GetInvocationList().FirstOrDefault()}");
					await action.Invoke();
					"UNDO".TaggedTrace($"**************UndoRedo action executed {action.GetInvocationList().FirstOrDefault()}");
				}
			}
		}
	}

	private bool _isShowPresetUpdatedMessage;
	public bool IsShowPresetUpdatedMessage
	{
		get => _isShowPresetUpdatedMessage;
		set { _isShowPresetUpdatedMessage = value; RaisePropertyChanged(nameof(IsShowPresetUpdatedMessage)); }
	}
	public AsyncKeepAlive PresetUpdateMessageTracker;
	/// <summary>
	/// Being async void, callers cannot await it. The first call creates the tracker and waits;
	/// calls during that wait only Poke it, so the flag is cleared once, after the first call's
	/// wait ends.
	/// </summary>
	public async void ShowPresetUpdatedMessage()
	{
		IsShowPresetUpdatedMessage = true;
		if (PresetUpdateMessageTracker == null)
		{
			PresetUpdateMessageTracker = new AsyncKeepAlive(2 * 1000);
			await PresetUpdateMessageTracker.WaitAsync();
			PresetUpdateMessageTracker = null;
			IsShowPresetUpdatedMessage = false;
		}
		else
		{
			PresetUpdateMessageTracker?.Poke();
		}
	}
}
