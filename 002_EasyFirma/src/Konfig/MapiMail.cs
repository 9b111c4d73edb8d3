/*
 * Holds mail recipients and turns them into the unmanaged MapiRecipDesc array used by
 * MapiMailMessage's interop calls. Recipient maps its address, optional display name and type onto
 * one structure. RecipientCollection gathers recipients and hands out an
 * InteropRecipientCollection, which marshals all of them into one contiguous unmanaged block. That
 * block stays valid until Dispose, which the caller must invoke after the interop call to free the
 * marshalled strings and the block.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace EasyFirma.Konfig
{
	public class Recipient
	{
		public string              Address        = null;
		public string              DisplayName    = null;
		/// <summary>
		/// Every constructor that takes no type leaves this at To.
		/// </summary>
		public MapiMailMessage.RecipientType RecipientType =  MapiMailMessage.RecipientType.To;
		
		public Recipient(string address)
		{
			this.Address     = address;
		}

		public Recipient(string address, string displayName)
		{
			this.Address     = address;
			this.DisplayName = displayName;
		}

		public Recipient(string address, MapiMailMessage.RecipientType recipientType)
		{
			this.Address     = address;
			this.RecipientType=recipientType;
		}

		public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			this.Address     = address;
			this.DisplayName = displayName;
			this.RecipientType=recipientType;
		}

		/// <summary>Helper method to create an interop recipient structure from the current managed Recipient.</summary>
		internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
		{
			MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interop = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();

			// if the user has specified a display name, we need to set up the Name and Address members of the structure accordingly 
			// (as per MAPI's definition). Otherwise, we set the Name member to the e-mail address.
			if (DisplayName == null)
				interop.Name = Address;
			else
			{
				interop.Name    = DisplayName;
				interop.Address = Address;
			}
			   
			// The enum value is passed on as the raw MAPI recipient class number.
			interop.RecipientClass=(int)RecipientType;

			return interop;
		}
	}
    
	/// <summary>
	/// Typed wrapper over CollectionBase: every Add overload builds a Recipient and goes through
	/// Add(Recipient), and the indexer casts back.
	/// </summary>
	public class RecipientCollection : System.Collections.CollectionBase
	{
		public void Add(Recipient value)
		{
			List.Add(value);
		}

		public void Add(string address)
		{
			Add(new Recipient(address));
		}

		public void Add(string address, string displayName)
		{
			Add(new Recipient(address, displayName));
		}

		public void Add(string address, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, recipientType));
		}

		public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
		{
			Add(new Recipient(address, displayName, recipientType));
		}

		public Recipient this[int index]
		{
			get { return (Recipient)List[index]; }
		}

		/// <summary>
		/// This helper struct encapsulates an array of MapiRecipDescs (used for interop calls) and provides a method for automatically disposing them.
		/// </summary>
		internal struct InteropRecipientCollection : IDisposable
		{
			public InteropRecipientCollection(RecipientCollection outer)
			{
				_count = outer.Count;

				// An empty collection allocates nothing and exposes IntPtr.Zero as Handle, so
				// Dispose then does nothing.
				if (_count == 0)
				{
					_handle = System.IntPtr.Zero;
					return;
				}

				int elementSize = Marshal.SizeOf(typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc));
				// One block of Count * elementSize bytes, filled in collection order so that
				// element i sits at Handle + i * elementSize; for example, 3 recipients of size s
				// occupy offsets 0, s and 2s.
				_handle         = Marshal.AllocHGlobal(_count * elementSize);

				long currentOffset = _handle.ToInt64();

				// store every element in unmanaged memory, then move ptr to point
				// to the next element.
				foreach (Recipient recipient in outer)
				{
					MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interopRepresentation = recipient.GetInteropRepresentation();

					// fDeleteOld is false because freshly allocated memory holds no earlier
					// structure whose fields could be freed.
					Marshal.StructureToPtr(interopRepresentation, (IntPtr)currentOffset, false);
					currentOffset += elementSize;
				}
			}

			public IntPtr Handle
			{
				// returns a pointer to the unmanaged buffer
				// containing the array of structures
				get { return _handle; }
			}

			// frees all unmanaged memory
			public void Dispose()
			{
				if (_handle != IntPtr.Zero)
				{
					// go back over the array, freeing each item
					Type type     = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
					int  size     = Marshal.SizeOf(type);
					long currItem = _handle.ToInt64();
                           
					for (int i=0; i<_count; i++)
					{
						// DestroyStructure releases the memory marshalled for each element's
						// string fields before the block itself is freed.
						Marshal.DestroyStructure((IntPtr)currItem, type);
						currItem += size;
					}
					Marshal.FreeHGlobal(_handle);
					// Resetting here means a second Dispose on the same value finds IntPtr.Zero
					// and does nothing.
					_handle = IntPtr.Zero;
					_count  = 0;
				}
			}

			private IntPtr _handle;
			private int  _count;
		}

		/// <summary>Returns a helper structure that represents this collection in a layout used by the MAPI inteorp</summary>
		internal InteropRecipientCollection GetInteropRepresentation()
		{
			return new InteropRecipientCollection(this);
		}
	}
}
