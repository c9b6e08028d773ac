/*
 * Decodes one pointer window message into a record. The WPARAM gives the pointer id and state
 * flags, and the LPARAM gives the location. Further WinCEAPI queries keyed by that id fill in the
 * input type and pen details. All values are taken once in the constructor and exposed through
 * read-only properties, so the record reflects the pointer when it was built. ToString joins every
 * field into one line for logging.
 */
using System;
using System.Drawing;

namespace TelmeDor
{
	/// <summary>
	/// Provides data for the pointer event.
	/// </summary>
	public class PointerEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the PointerEventArgs class.
		/// </summary>
		/// <param name="lParam">The LPARAM of the pointer message.</param>
		/// <param name="wParam">The WPARAM of the pointer message.</param>
		public PointerEventArgs(IntPtr lParam, IntPtr wParam)
		{
			// The id must be read first because GetPointerType, GetPointerInfo and
			// GetPointerPenInfo below are all keyed by it.
			this.Id = WinCEAPI.GET_POINTERID_WPARAM(wParam);
			// LOWORD and HIWORD split LPARAM into x in the low 16 bits and y in the high 16 bits;
			// for example, an LPARAM of 0x00C80064 gives x 100 and y 200.
			int x = WinCEAPI.LOWORD(lParam);
			int y = WinCEAPI.HIWORD(lParam);
			this.Location = new Point(x, y);
			// The flags are read independently from the same WPARAM, so several can be true
			// together, such as new, in range and in contact.
			this.IsPointerNew = WinCEAPI.IS_POINTER_NEW_WPARAM(wParam);
			this.IsPointerInRange = WinCEAPI.IS_POINTER_INRANGE_WPARAM(wParam);
			this.IsPointerIncontact = WinCEAPI.IS_POINTER_INCONTACT_WPARAM(wParam);
			this.IsPointerPrimary = WinCEAPI.IS_POINTER_PRIMARY_WPARAM(wParam);
			this.IsPointerCanceled = WinCEAPI.IS_POINTER_CANCELED_WPARAM(wParam);
			this.IsPointerFirstButton = WinCEAPI.IS_POINTER_FIRSTBUTTON_WPARAM(wParam);
			this.IsPointerSecondButton = WinCEAPI.IS_POINTER_SECONDBUTTON_WPARAM(wParam);
			this.IsPointerThirdButton = WinCEAPI.IS_POINTER_THIRDBUTTON_WPARAM(wParam);
			this.IsPointerFourthButton = WinCEAPI.IS_POINTER_FOURTHBUTTON_WPARAM(wParam);
			this.IsPointerFifthButton = WinCEAPI.IS_POINTER_FIFTHBUTTON_WPARAM(wParam);
			this.IsPointerHasConfidence = WinCEAPI.HAS_POINTER_CONFIDENCE_WPARAM(wParam);

			WinCEAPI.POINTER_INPUT_TYPE inputType;
			// If the type query fails, InputType falls back to PT_NONE so callers can test for an
			// unknown type.
			if (WinCEAPI.GetPointerType(this.Id, out inputType))
			{
				this.InputType = inputType;
			}
			else
			{
				this.InputType = WinCEAPI.POINTER_INPUT_TYPE.PT_NONE;
			}

			WinCEAPI.POINTER_INFO pointerInfo;
			if (WinCEAPI.GetPointerInfo(this.Id, out pointerInfo))
			{
				// Generic pointer info is first wrapped into a pen-info record so every pointer
				// type gets a PenInfo; only pens are then queried for the fuller pen data.
				this.PenInfo = WinCEAPI.POINTER_PEN_INFO.CreatePenInfo(pointerInfo);
				// Compared against the type returned inside pointerInfo, not against the InputType
				// read above.
				if (pointerInfo.pointerType == WinCEAPI.POINTER_INPUT_TYPE.PT_PEN)
				{
					// There's more info that we can get, initialize POINTER_PEN_INFO structure.
					WinCEAPI.POINTER_PEN_INFO penInfo = new WinCEAPI.POINTER_PEN_INFO();
					// If the pen query fails, the record built from the generic pointer info is
					// kept.
					if (WinCEAPI.GetPointerPenInfo(this.Id, out penInfo))
					{
						this.PenInfo = penInfo;
					}
				}
			}
			else
			{
				// A default struct keeps PenInfo usable in ToString even when every query failed.
				this.PenInfo = new WinCEAPI.POINTER_PEN_INFO();
			}
		}

		/// <summary>
		/// Gets the location of the last pointer event.
		/// </summary>
		public Point Location { get; private set; }

		/// <summary>
		/// Gets the id of the last pointer event.
		/// </summary>
		public UInt32 Id { get; private set; }

		/// <summary>
		/// Gets a value indicating whether a new finger or pen has made contact with
		/// the surface that is sensing pointer (or other) input.
		/// </summary>
		public Boolean IsPointerNew { get; private set; }

		/// <summary>
		/// Gets a value indicating whether a finger or pen is in detectable range of
		/// the surface that is sensing pointer (or other) input.
		/// </summary>
		public Boolean IsPointerInRange { get; private set; }

		/// <summary>
		/// Gets a value indicating whether a finger or pen is in contact with the
		/// surface that is sensing pointer (or other) input.
		/// </summary>
		public Boolean IsPointerIncontact { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the pointer is the primary finger in
		/// contact with the surface.
		/// </summary>
		public Boolean IsPointerPrimary { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the pointer input was canceled. This
		/// can occur if the hardware could not track the pointer accurately.
		/// </summary>
		public Boolean IsPointerCanceled { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the left mouse button was pressed.
		/// </summary>
		public Boolean IsPointerFirstButton { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the right mouse button was pressed.
		/// </summary>
		public Boolean IsPointerSecondButton { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the middle mouse button was pressed.
		/// </summary>
		public Boolean IsPointerThirdButton { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the "Back" mouse button, was pressed.
		/// </summary>
		public Boolean IsPointerFourthButton { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the "Forward" mouse button, was pressed.
		/// </summary>
		public Boolean IsPointerFifthButton { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the point has the confidence flag set.
		/// </summary>
		public Boolean IsPointerHasConfidence { get; private set; }

		/// <summary>
		/// Gets the input type of the last pointer event.
		/// </summary>
		public WinCEAPI.POINTER_INPUT_TYPE InputType { get; private set; }

		/// <summary>
		/// Gets the pen info of the last pointer event. A zeroed value is returned when
		/// the pointer info could not be read.
		/// </summary>
		public WinCEAPI.POINTER_PEN_INFO PenInfo { get; private set; }

		/// <summary>
		/// Returns a string representing the current pointer status.
		/// </summary>
		/// <returns>A string showing the current pointer information.</returns>
		override public string ToString()
		{
			// The five button flags are concatenated with no separator, so all pressed but the
			// first reads as FalseTrueTrueTrueTrue. InputType prints as its enum name.
			return "Id:" + this.Id + " Loc:" + this.Location.ToString() +
				" Primary:" + this.IsPointerPrimary.ToString() + " Type:" + this.InputType +
				" 1-5:" +  this.IsPointerFirstButton.ToString() + this.IsPointerSecondButton.ToString() +
				this.IsPointerThirdButton.ToString() + this.IsPointerFourthButton.ToString() + this.IsPointerFifthButton.ToString() +
				" InRange:" + this.IsPointerInRange.ToString() + " Incontact:" + this.IsPointerIncontact.ToString() +
				" New:" + this.IsPointerNew.ToString() + " Canceled:" + this.IsPointerCanceled.ToString() +
				" HasConfidence:" + this.IsPointerHasConfidence.ToString() +
				" Info:" + this.PenInfo.ToString();
		}
	}
}
