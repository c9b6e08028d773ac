/*
 * Plays a sound held either as a file name or as an in-memory byte buffer. It calls the coredll
 * entry points when Config.GetPlatformCE is true and winmm otherwise. Each constructor fills one
 * of the two fields, and Play first stops any current sound, then starts the new one
 * asynchronously.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TelmeDor
{
	public class Sound
	{
		/// <summary>
		/// Set by the stream and byte-array constructors, and used only when m_fileName is null.
		/// </summary>
		byte[] m_soundBytes;

		string m_fileName;

		/// <summary>
		/// The bytes that play now, pinned: an asynchronous play from memory reads them after
		/// PlaySound returns, until the next Play stops it.
		/// </summary>
		static GCHandle s_playingBytes;

		[DllImport("winmm.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.U1)]
		static extern bool PlaySound(
			string pszSound,
			UIntPtr hmod,
			uint fdwSound
		);

		[DllImport("winmm.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.U1)]
		static extern bool PlaySound(
			byte[] pszSound,
			IntPtr hmod,
			Sound.Flags fdwSound);

		[DllImport("coredll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
		extern static Int32 WCE_PlaySound(string szSound, IntPtr hMod, int flags);

		[DllImport("coredll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
		extern static Int32 WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

		[Flags]
		enum Flags
		{
			SND_SYNC = 0,
			SND_ASYNC = 1,
			SND_NODEFAULT = 2,
			SND_MEMORY = 4,
			SND_LOOP = 8,
			SND_NOSTOP = 16,
			SND_NOWAIT = 0x00002000,
			SND_ALIAS = 0x00010000,
			SND_ALIAS_ID = 0x00110000,
			SND_FILENAME = 0x00020000,
			SND_RESOURCE = 0x00040004
		}

		public Sound(string fileName)
		{
			m_fileName = fileName;
		}

		public Sound(Stream stream)
		{
			m_soundBytes = new byte[stream.Length];
			stream.Read(m_soundBytes, 0, (int)stream.Length);
		}

		/// <summary>
		/// The array is stored as given, not copied, so later changes to it change what Play sends.
		/// </summary>
		public Sound(byte[] streamb)
		{
			m_soundBytes = streamb;
		}

		public void Play()
		{
			try
			{
				if (Config.GetPlatformCE)
				{
					// A null buffer stops any sound already playing before the new one starts.
					WCE_PlaySoundBytes(null, IntPtr.Zero,
						(int)(Flags.SND_ASYNC | Flags.SND_MEMORY));
				}
				else
				{
					PlaySound(null, IntPtr.Zero,
						(Flags.SND_ASYNC | Flags.SND_MEMORY));
				}
				if (s_playingBytes.IsAllocated) s_playingBytes.Free();

				if (m_fileName != null)
				{
					if (Config.GetPlatformCE)
					{
						// By the enum values, 0x00020001 is SND_FILENAME | SND_ASYNC, so the name
						// is read as a file path and the call returns at once.
						WCE_PlaySound(m_fileName, IntPtr.Zero, 0x00020001);
					}
					else
					{
						PlaySound(m_fileName, UIntPtr.Zero, 0x00020001);
					}
				}
				else
				{
					s_playingBytes = GCHandle.Alloc(m_soundBytes, GCHandleType.Pinned);
					if (Config.GetPlatformCE)
					{
						WCE_PlaySoundBytes(m_soundBytes, IntPtr.Zero,
							(int)(Flags.SND_ASYNC | Flags.SND_MEMORY));
					}
					else
					{
						PlaySound(m_soundBytes, IntPtr.Zero,
							(Flags.SND_ASYNC | Flags.SND_MEMORY));
					}
				}
			}
			catch (Exception e)
			{
				string s = e.Message;
			}
		}
	}
}
