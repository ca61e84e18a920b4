/*
 * Contract for showing a message box and returning the chosen button.
 */
using System;

namespace bravavia.gen.fmrt
{
	public interface IMessageBox
	{
		String DoMessageBox(String message, String title, String buttonStyle,
			int defaultButton, String iconStyle, String modality, int windowHandle,
			bool beep);
	}
}
