namespace LanraVex
{
	/// <summary>
	/// Vorgefertigte Titel der ObmenoMessageBox: Bild und Überschrift.
	/// </summary>
	public enum MsgTitle
	{
		Critical,
		Info,
		NoWay,
		Warning
	}

	/// <summary>
	/// Wie viele und welche Buttons die ObmenoMessageBox zeigt. One hat keinen eigenen Fall und
	/// zeigt wie jedes nicht gelistete Layout einen Ok-Button.
	/// </summary>
	public enum ButLayout
	{
		One,
		Ok,
		OkCancel,
		OkRetryCancel,
		YesNoCancel,
		ExitRetryIgnore
	}
}
