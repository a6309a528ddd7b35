using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Derives a 64-bit key from this assembly's public key token, name and type metadata tokens,
/// caching it encrypted.
/// </summary>
internal static class AssemblyFingerprint
{

	#region Objects

	private static TeaCipher SerialSync = new TeaCipher();

	#endregion


	#region Methods

	/// <summary>
	/// NoInlining keeps GetCallingAssembly and the stack-frame check pointing at the real caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long ComputeKey()
	{
		// Callers from other assemblies, or failing the frame check, get 0 rather than the key.
		if (Assembly.GetCallingAssembly() != typeof(AssemblyFingerprint).Assembly || !Validations()) return 0;

		lock (SerialSync)
		{
			// The cipher starts holding an encrypted 0, so 0 here means the key has not been
			// computed yet.
			long decodedKey = SerialSync.Decrypt();
			if (decodedKey == 0)
			{
				Assembly currentAssembly = Assembly.GetExecutingAssembly();

				List<byte> lstCheck = new List<byte>();
				AssemblyName aN;
				try { aN = currentAssembly.GetName(); } catch { aN = new AssemblyName(currentAssembly.FullName); }
				byte[] bToken = aN.GetPublicKeyToken();
				// An unsigned assembly yields an empty token; it contributes no bytes, same as
				// null.
				if (bToken != null && bToken.Length == 0) bToken = null;
				if (bToken != null) lstCheck.AddRange(bToken);

				lstCheck.AddRange(Encoding.Unicode.GetBytes(aN.Name));

				Int32 myFirst = GetToken(typeof(AssemblyFingerprint));
				Int32 hier2 = SeedBuilder.ComputeSeed();
				// Bytes of the two tokens are interleaved in a fixed order; changing it changes
				// the key.
				lstCheck.Add((byte)(myFirst >> 16)); lstCheck.Add((byte)(hier2 >> 16));
				lstCheck.Add((byte)(myFirst >> 8)); lstCheck.Add((byte)(hier2 >> 24));
				lstCheck.Add((byte)(myFirst >> 24)); lstCheck.Add((byte)(hier2 >> 8));
				lstCheck.Add((byte)(myFirst)); lstCheck.Add((byte)(hier2));

				unchecked
				{
					int iiC = lstCheck.Count;
					UInt64 idKey = 0;
					// Each byte is mixed in and then cleared from the list so the raw input does
					// not linger.
					for (int i = 0; i != iiC; ++i)
					{
						idKey += lstCheck[i];
						idKey += idKey << 20;
						idKey ^= idKey >> 12;
						lstCheck[i] = 0;
					}
					// Final avalanche steps; the constant XOR after them is part of the key and
					// must stay fixed.
					idKey += idKey << 6;
					idKey ^= idKey >> 22;
					idKey += idKey << 30;
					decodedKey = (Int64)idKey;
					decodedKey ^= 4379576065635160745L;
				}

				// Stores the result encrypted so later calls skip the derivation.
				SerialSync.Encrypt(decodedKey);
			}

			return decodedKey;
		}
	}


	/// <summary>
	/// XORs the block in place with the key; applying it twice restores the original bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ComputeKey(byte[] block)
	{
		if (Assembly.GetCallingAssembly() != typeof(AssemblyFingerprint).Assembly || !Validations()) return;

		Int64 ikey = ComputeKey();
		byte[] ikD = new byte[8];
		// Key bytes are laid out in a fixed shuffled order, not little-endian.
		ikD[0] = (byte)ikey; ikD[1] = (byte)(ikey >> 40); ikD[2] = (byte)(ikey >> 56); ikD[3] = (byte)(ikey >> 48);
		ikD[4] = (byte)(ikey >> 32); ikD[5] = (byte)(ikey >> 24); ikD[6] = (byte)(ikey >> 16); ikD[7] = (byte)(ikey >> 8);

		// Byte i uses key byte i mod 8 plus i, so for i=9 it uses ikD[1]+9 truncated to a byte.
		int iL = block.Length; for (int i = 0; i != iL; ++i) block[i] ^= unchecked((byte)(ikD[i & 7] + i));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool Validations()
	{
		if (!CheckCaller()) return false;
		return true;
	}

	/// <summary>
	/// Frame 3 is expected to be the method that called into this class; the depth depends on the
	/// NoInlining chain above.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool CheckCaller()
	{
		StackTrace trace = new StackTrace();
		StackFrame frame = trace.GetFrame(3);
		MethodBase method = (frame != null) ? frame.GetMethod() : null;
		Type declaringType = (method != null) ? method.DeclaringType : null;
		if (declaringType == typeof(RuntimeMethodHandle)) return false;
		if (declaringType == null) return false;
		if (declaringType.Assembly != typeof(AssemblyFingerprint).Assembly) return false;
		return true;
	}

	private static Int32 GetToken(Type type)
	{
		return type.MetadataToken;
	}

	private sealed class SeedBuilder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Int32 ComputeSeed()
			=> MixOperations.Fold(MixOperations.Blend(GetToken(typeof(MaskBuilderA)),
			MixOperations.Fold(GetToken(typeof(SeedBuilder)), GetToken(typeof(MaskBuilderB)))), MaskBuilderC.ComputeMaskC());
	}

	/// <summary>
	/// Holds one 64-bit value as two encrypted halves using 32 TEA rounds with a fixed key.
	/// </summary>
	private sealed class TeaCipher
	{
		private const Int64 _IgnoreKey = 2918384L;

		private Int32 val1Left;
		private Int32 val2Right;

		internal TeaCipher() => Encrypt(0);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Int64 Decrypt()
		{
			// Outside callers get a fixed dummy value instead of the stored one.
			if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) return _IgnoreKey;
			if (!AssemblyFingerprint.Validations()) return _IgnoreKey;
			///////
			unchecked
			{
				int[] k = new int[4];
				k[3] = 0x44444444;
				k[1] = 0x22222222;
				k[2] = 0x33333333;
				k[0] = 0x11111111;
				// -1640531527 is 0x9E3779B9 as a signed int; the start value -957401312 equals 32
				// times it, wrapped.
				int delta = -1640531527;
				Int32 LoNumber = val1Left;
				Int32 HiNumber = val2Right;
				Int32 i = -957401312, aa, ix;
				for (ix = 0; ix != 32; ++ix)
				{
					HiNumber -= (((LoNumber << 4) ^ (LoNumber >> 5)) + LoNumber) ^ (i + k[((i >> 11) & 3)]);
					i -= delta;
					LoNumber -= (((HiNumber << 4) ^ (HiNumber >> 5)) + HiNumber) ^ (i + k[(i & 3)]);
				}
				for (aa = 0; aa != 4; ++aa) k[aa] = 0;
				// HiNumber fills the upper 32 bits; casting LoNumber to UInt32 stops sign
				// extension into them.
				UInt64 u64Val = (UInt64)HiNumber << 32;
				u64Val |= (UInt32)LoNumber;
				return (Int64)u64Val;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Encrypt(Int64 value)
		{
			if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly) return;
			if (!AssemblyFingerprint.Validations()) return;
			///////
			unchecked
			{
				int[] k = new int[4];
				k[1] = 0x22222222;
				k[0] = 0x11111111;
				k[2] = 0x33333333;
				k[3] = 0x44444444;
				int delta = -1640531527;
				Int32 LoNumber, HiNumber;
				// Encrypt splits the value the same way Decrypt reassembles it: low word first,
				// high word second.
				LoNumber = (Int32)value;
				HiNumber = (Int32)(value >> 32);
				Int32 i = 0;
				Int32 a;
				for (a = 0; a != 32; ++a)
				{
					LoNumber += (((HiNumber << 4) ^ (HiNumber >> 5)) + HiNumber) ^ (i + k[i & 3]);
					i += delta;
					HiNumber += (((LoNumber << 4) ^ (LoNumber >> 5)) + LoNumber) ^ (i + k[((i >> 11) & 3)]);
				}
				for (Int32 j = 0; j != 4; ++j) k[j] = 0;

				val1Left = LoNumber;
				val2Right = HiNumber;
			}
		}
	}


	private sealed class MaskBuilderA
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Int32 ComputeMaskA()
			=> MixOperations.Scramble(GetToken(typeof(MaskBuilderD)), GetToken(typeof(MaskBuilderE))
			^ MixOperations.Blend(GetToken(typeof(MaskBuilderA)), MixOperations.Fold(GetToken(typeof(MaskBuilderC)), MaskBuilderE.ComputeMaskE())));
	}

	private sealed class MaskBuilderB
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeMaskB() => MixOperations.Blend(MixOperations.Blend(MaskBuilderD.ComputeMaskD(),
			MixOperations.Scramble(GetToken(typeof(MaskBuilderB)), MaskBuilderA.ComputeMaskA())), GetToken(typeof(MaskBuilderC)));
	}

	private sealed class MaskBuilderC
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Int32 ComputeMaskC()
			=> MixOperations.Scramble(GetToken(typeof(MaskBuilderC)), MixOperations.Fold(
			MixOperations.Blend(GetToken(typeof(MaskBuilderB)), GetToken(typeof(SeedBuilder))),
			MixOperations.Fold(GetToken(typeof(MaskBuilderD)) ^ 221698357, MaskBuilderB.ComputeMaskB())));
	}

	private sealed class MaskBuilderD
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Int32 ComputeMaskD()
			=> MixOperations.Fold(MixOperations.Scramble(MaskBuilderA.ComputeMaskA() ^ 527758446,
			GetToken(typeof(MaskBuilderE))), MixOperations.Blend(GetToken(typeof(SeedBuilder)) ^
			GetToken(typeof(MaskBuilderC)), -263124133));
	}

	/// <summary>
	/// Fixed 32-bit mixing steps; all wrap on overflow, and changing any constant changes the
	/// derived key.
	/// </summary>
	private static class MixOperations
	{
		internal static Int32 Scramble(Int32 value, Int32 mix)
			=> unchecked(value ^ (mix - 1408105229));

		internal static Int32 Blend(Int32 value, Int32 mix)
			=> unchecked((value + 71380912) ^ (mix + 2025515325));

		internal static Int32 Fold(Int32 value, Int32 mix)
			=> unchecked(value ^ ((mix + 1259563247) ^ (value - mix)));
	}

	private sealed class MaskBuilderE
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Int32 ComputeMaskE()
			=> MixOperations.Fold(GetToken(typeof(MaskBuilderE)), MixOperations.Scramble(GetToken(typeof(SeedBuilder)),
			MixOperations.Blend(GetToken(typeof(MaskBuilderA)), MixOperations.Fold(GetToken(typeof(MaskBuilderD)),
			MixOperations.Scramble(GetToken(typeof(MaskBuilderB)), GetToken(typeof(MaskBuilderC)))))));
	}
	#endregion
}
