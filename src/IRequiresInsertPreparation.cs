using System;
using System.Collections.Generic;

/// <summary>
/// Provides an interface for defining preparatory logic before card insertion into an object
/// </summary>
public interface IRequiresInsertPreparation
{
  /// <summary>
  /// Instigates any behavior necessary prior to calling the OnNotifyInsert, so that
  /// the object this interface has been added to is ready to receive the insert event.
  /// Minimal logic should be performed here - in the current implementation, this method
  /// is called when a new queue item is being executed, and should only be used to prepare
  /// objects - checks to see if preparation is complete and further actions such as 
  /// insertion should be done either by the preparing object or the queue handling code,
  /// not here.
  /// </summary>
  Func<bool> PrepareForInsertion(List<KeyValuePair<int, string>> insertIndices);
  /// <summary>
  /// Called after the queue is inserted and all IRequiresInsertPreparation objects have reported completion,
  /// this method can be used to run validity checks before the queue is reported complete. If this method
  /// returns false, the issueNotes should explain why. Reporting the batch incomplete in this manner can add latency
  /// to board refreshing after abnormal events, so this should be used sparingly.
  /// </summary>
  bool ValidateCompletedInsertion(out string issueNotes);
}
