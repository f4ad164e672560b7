/*
 * Reads the device's labels into the configuration's label list and writes them back, following
 * each write with an Apply command. GetAsync() clears the list, reads the "Labels" listing and
 * builds one label per numbered entry. An entry is read in full only when it carries the MoreData
 * marker; otherwise a NotSet label is lazily loaded. On push, each defined label is written if it
 * changed or the device is in SyncAll mode, and a Faulted Apply response makes that label's
 * PutAsync return false.
 */
using System.Xml.Linq;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers;

[Register(typeof(ILabelsController)), Shared]
public class LabelsController : PushPullController, ILabelsController
{
    /// <summary>
    /// One factory is shared by every read; it builds the concrete label for a given type ID.
    /// </summary>
    private readonly LabelFactory _labelFactory = new();

    #region  PushPullController Overrides

    public override int PullOrder => 560;


	public override int PushOrder => 560;

    protected override async Task OnPullAsync()
    {
        await GetAsync();
    }

    protected override async Task OnPushAsync()
    {
		await PutAsync();
	}

	#endregion

	public async Task GetAsync()
	{
		// Clearing first makes a re-pull replace the list rather than append to it; labels are
		// then added in listing order.
		Device.Configuration.Labels.Clear();
		var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Labels" });

		foreach (var setResponse in message.Response)
			if (Device.TryGetItemNumber(setResponse, "Label", out var number))
			{
				// A full read happens only when the listing entry contains MoreData.
				var label = await GetAsync(number, setResponse.Contains(DeviceModel.MoreData));
				// A label with the null marker type keeps its slot as an empty NotSet label.
				Device.Configuration.Labels.Add(label ?? _labelFactory.Create(ModelBuilder, NotSetLabel.LabelTypeID, (Device.Configuration, number)));
			}
	}

	#region IReadPutLabels Members

	public async Task<Label?> GetAsync(int number, bool fullRead)
	{
		Label? label;
		XElement xLabel;

		if (fullRead)
		{
			var message = await MessageProcessor.SendAsync(new ReadMessage
			{
				CommandText = string.Format(Label.NameFormat, number)
			});
			xLabel = Device.MakeXElement("Label", message);
			// The LabelType attribute decides which concrete label the factory creates.
			var labelType = xLabel.Attribute("LabelType")!.Value;
			// A label whose type is the null marker is returned as null, and GetAsync() keeps its
			// slot with an empty NotSet label.
			if (labelType == DeviceModel.NULL)
				return null;
            
			label = _labelFactory.Create(ModelBuilder, labelType, (Device.Configuration, number));
		}
		else
		{
			// No per-label read is sent here; the XML comes from LazyLoad instead.
			label = _labelFactory.Create(ModelBuilder, "NotSet", (Device.Configuration, number));
			xLabel = label.LazyLoad( Device );
        }

		// Both branches meet here, so deserialisation runs once on whichever XML was obtained.
		label!.Deserialise(xLabel, Device, Device.Configuration);

		return label;
	}

    public async Task PutAsync(bool autoAccept = false)
	{
		// The bool results are ignored, so a failed Apply on one label does not stop the remaining
		// labels.
		foreach (var label in Device.Configuration.Labels)
			await PutAsync(label, autoAccept);
	}

	public async Task<bool> PutAsync(Label label, bool autoAccept = false,
		bool forceApply = false)
	{
		// Undefined labels are skipped and still return true.
		if (label.IsDefined)
		{
			// SyncAll writes every defined label, even unchanged ones. forceApply only re-sends
			// Apply without writing.
			if (label.HasChanges() || Device.SynchronizationMode == SynchronizationMode.SyncAll)
			{
				await Device.PutObject(label, false, true);
				var response = await ApplyLabelAsync(label);
				// Only Faulted counts as failure; any other response code falls through to true.
				if (response.ResponseCode == ResponseCode.Faulted)
					return false;
			}
			else if (forceApply)
			{
				var response = await ApplyLabelAsync(label);
				if (response.ResponseCode == ResponseCode.Faulted)
					return false;
			}
		}

		return true;
	}

	public async Task<IMessage> ApplyLabelAsync(Label label)
	{
		// TimeSpan.FromSeconds(10) gives a 10000 ms response timeout; Clear uses the same value.
		var message = await MessageProcessor.SendAsync(new CommandMessage
		{
			CommandText = $"{label.FullName}.Apply()",
			ResponseTimeout = (int)TimeSpan.FromSeconds(10).TotalMilliseconds
		});
		return message;
	}

	public async Task<bool> ResetLabelAsync(Label label)
	{
		var message = await MessageProcessor.SendAsync(new CommandMessage
		{
			CommandText = $"{label.FullName}.Clear()",
			ResponseTimeout = (int)TimeSpan.FromSeconds(10).TotalMilliseconds
		});
		return message.ResponseCode != ResponseCode.Faulted;
	}
	#endregion
}
