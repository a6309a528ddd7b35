/*
 * Derives a 64-bit value from the executing assembly's public key token, its simple name and the
 * metadata tokens of several nested types, and keeps it between calls as an enciphered pair of
 * ints. ComputeFingerprint returns 0 to callers from another assembly or whose stack frame fails
 * IsCallerFrameTrusted. Otherwise it asks the shared XteaCipher instance for the stored value, and
 * builds and hashes the byte list only when that comes back as 0. The nested TypeToken classes and
 * MixOps fold type tokens into the one int that joins the byte list. The result is enciphered back
 * into the same instance, all under a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
internal static class AssemblyFingerprint {
    /// <summary>
    /// This is the one shared store; its constructor passes 0 to Encrypt. Every use from
    /// ComputeFingerprint holds a lock on this object, so decrypt, compute and encrypt never
    /// interleave between threads.
    /// </summary>
    private static AssemblyFingerprint.XteaCipher cipher = new AssemblyFingerprint.XteaCipher();
    /// <summary>
    /// NoInlining keeps this method as its own stack frame, which both GetCallingAssembly and the
    /// fixed frame index in IsCallerFrameTrusted depend on.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeFingerprint() {
        // A rejected caller gets 0, the same value Decrypt's result is tested against to mean
        // nothing is stored yet.
        if (Assembly.GetCallingAssembly() != typeof(AssemblyFingerprint).Assembly || !IsTrustedCaller()) {
            return 0L;
        }
        lock (cipher) {
            long fingerprint = cipher.Decrypt();
            // A nonzero decrypted value is returned as the stored result. A fingerprint that
            // happens to hash to 0 is therefore rebuilt on every call.
            if (fingerprint != 0L) {
                return fingerprint;
            }
            Assembly assembly = Assembly.GetExecutingAssembly();
            List<byte> bytes = new List<byte>();
            AssemblyName name;
            // If GetName throws, the name is rebuilt by parsing the assembly's full display name.
            try {
                name = assembly.GetName();
            } catch {
                name = new AssemblyName(assembly.FullName);
            }
            byte[] publicKeyToken = name.GetPublicKeyToken();
            // An empty token and a missing one both add no bytes, so an unsigned assembly is
            // hashed from its name and the tokens alone.
            if (publicKeyToken != null && publicKeyToken.Length == 0) {
                publicKeyToken = null;
            }
            if (publicKeyToken != null) {
                bytes.AddRange(publicKeyToken);
            }
            // Encoding.Unicode is UTF-16 little-endian, two bytes per char: a name "Ab" adds 41 00
            // 62 00.
            bytes.AddRange(Encoding.Unicode.GetBytes(name.Name));
            // Type tokens follow the types' rows in the compiled metadata, so adding, removing or
            // reordering types in the assembly changes the fingerprint.
            int classToken = GetToken(typeof(AssemblyFingerprint));
            int mix = AssemblyFingerprint.TypeTokenMixA.ComputeMixA();
            // The eight bytes interleave the two ints in a fixed order: token bits 16-23, mix
            // 16-23, token 8-15, mix 24-31, token 24-31, mix 8-15, token 0-7, mix 0-7. Changing
            // this order changes every fingerprint.
            bytes.Add((byte)(classToken >> 16));
            bytes.Add((byte)(mix >> 16));
            bytes.Add((byte)(classToken >> 8));
            bytes.Add((byte)(mix >> 24));
            bytes.Add((byte)(classToken >> 24));
            bytes.Add((byte)(mix >> 8));
            bytes.Add((byte)classToken);
            bytes.Add((byte)mix);
            int length = bytes.Count;
            ulong hash = 0ul;
            // For each byte: add it, add the value shifted left 20, then xor in the value shifted
            // right 12, with ulong arithmetic wrapping. Each list byte is zeroed once read, so the
            // list ends holding only zeros.
            for (int index = 0; index != length; index++) {
                hash += bytes[index];
                hash += hash << 20;
                hash ^= hash >> 12;
                bytes[index] = 0;
            }
            // Final mixing spreads the last bytes' influence across all 64 bits. The cast to long
            // keeps every bit and reads the top one as the sign.
            hash += hash << 6;
            hash ^= hash >> 22;
            hash += hash << 30;
            fingerprint = (long)hash;
            // The xor is applied before caching, so the value stored and the value returned are
            // the same.
            fingerprint ^= 4846848035256313833L;
            cipher.Encrypt(fingerprint);
            return fingerprint;
        }
    }
    /// <summary>
    /// Kept as its own frame: IsCallerFrameTrusted counts frames from itself, and this wrapper is
    /// one of the frames its index skips.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller() {
        if (!IsCallerFrameTrusted()) {
            return false;
        }
        return true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCallerFrameTrusted() {
        // Frame 0 is IsCallerFrameTrusted, 1 is IsTrustedCaller and 2 the method that called it,
        // so frame 3 is that method's caller. From ComputeFingerprint that is the outside code;
        // from Decrypt it is ComputeFingerprint.
        StackTrace trace = new StackTrace();
        StackFrame frame = trace.GetFrame(3);
        MethodBase method = frame == null ? null : frame.GetMethod();
        Type declaringType = method == null ? null : method.DeclaringType;
        // A frame whose method is declared on RuntimeMethodHandle is rejected, as are a missing
        // frame or method and any method declared in another assembly.
        if (declaringType == typeof(RuntimeMethodHandle)) {
            return false;
        }
        if (declaringType == null) {
            return false;
        }
        if (declaringType.Assembly != typeof(AssemblyFingerprint).Assembly) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Type.MetadataToken is the type's metadata token: the top byte names the table and the lower
    /// three bytes the row.
    /// </summary>
    private static int GetToken(Type type) {
        return type.MetadataToken;
    }
    /// <summary>
    /// ComputeMixA's result is the mix int. The Compute methods call each other without cycles:
    /// MixA calls MixB, MixB calls TokenB, TokenB calls MixC and TokenA, MixC calls TokenA, TokenA
    /// calls MixD, and MixD reads only type tokens, so the recursion ends.
    /// </summary>
    private sealed class TypeTokenMixA {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixA() {
            return AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenA)), AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixA)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenB)))), AssemblyFingerprint.TypeTokenMixB.ComputeMixB());
        }
    }
    private sealed class TypeTokenMixB {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixB() {
            return AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixB)), AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenB)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixA))), AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixC)) ^ unchecked(-~-~~-(-~~1892095291)), AssemblyFingerprint.TypeTokenB.ComputeTokenB())));
        }
    }
    private static class MixOps {
        /// <summary>
        /// Subtraction binds tighter than xor, so this is first ^ (second - ~constant), wrapping in
        /// int arithmetic.
        /// </summary>
        internal static int Combine(int first, int second) {
            return first ^ second - ~unchecked(-(-~~-~-~-1810015330));
        }
        /// <summary>
        /// Evaluates as (first - constant) ^ (second + ~constant).
        /// </summary>
        internal static int Scramble(int first, int second) {
            int shifted = first - unchecked(-~-~~-~-(-~~-135126481));
            return shifted ^ second + ~unchecked(-~-(-~~-~-271939820));
        }
        /// <summary>
        /// Evaluates as first ^ (offset ^ (first - second)), where offset is second minus a
        /// constant. Swapping the arguments gives a different result.
        /// </summary>
        internal static int Fold(int first, int second) {
            int offset = second - unchecked(-~-~~-(-~~-615019733));
            return first ^ (offset ^ first - second);
        }
    }
    private sealed class TypeTokenMixC {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixC() {
            return unchecked(AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.TypeTokenA.ComputeTokenA() ^ ~-~-(-~~-~-527758449), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixD))), AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixA)) ^ AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixB)), ~-(-~-~~-(-~~25834140)))));
        }
    }
    private sealed class TypeTokenMixD {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixD() {
            return AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixD)), AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixA)), AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenA)), AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixC)), AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenB)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixB)))))));
        }
    }
    /// <summary>
    /// Holds one 64-bit value as two enciphered ints. Encrypt runs 32 rounds, each adding to the
    /// low half, stepping sum up by delta, then adding to the high half. Decrypt runs 32 rounds in
    /// the opposite order with subtraction, starting from its own sum constant and stepping down by
    /// its own delta.
    /// </summary>
    private sealed class XteaCipher {
        private int storedLow;
        private int storedHigh;
        internal XteaCipher() {
            Encrypt(0L);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt() {
            // Callers from another assembly, or failing the frame check, get a fixed nonzero value
            // instead of the stored pair.
            if (Assembly.GetCallingAssembly() != typeof(AssemblyFingerprint.XteaCipher).Assembly) {
                return 2918384L;
            }
            if (!AssemblyFingerprint.IsTrustedCaller()) {
                return 2918384L;
            }
            // The key is built in a fresh array on each call and zeroed before the method returns.
            int[] key = new int[4];
            key[0] = 0x11111111;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[3] = 0x44444444;
            int low = storedLow;
            int high = storedHigh;
            int delta = ~unchecked(-(-~~-~-~1640531524));
            int sum = unchecked(-~~-(-~-~~957401313));
            for (int round = 0; round != 32; round++) {
                // Since + binds tighter than ^, each step is ((x << 4 ^ x >> 5) + x) ^ (sum +
                // key[i]). The int >> is arithmetic, so negative halves shift in ones. The high
                // half goes first using sum >> 11 & 3, then sum steps, then the low half with sum
                // & 3, the reverse of Encrypt's order.
                high -= (low << 4 ^ low >> 5) + low ^ sum + key[sum >> 11 & 3];
                sum -= delta;
                low -= (high << 4 ^ high >> 5) + high ^ sum + key[sum & 3];
            }
            for (int index = 0; index != 4; index++) {
                key[index] = 0;
            }
            // High fills bits 32-63. Casting low through uint stops sign extension from
            // overwriting them, so high 1 and low -1 give 0x00000001FFFFFFFF.
            ulong result = (ulong)high << 32;
            result |= (uint)low;
            return (long)result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long plain) {
            if (Assembly.GetCallingAssembly() != typeof(AssemblyFingerprint.XteaCipher).Assembly) {
                return;
            }
            if (!AssemblyFingerprint.IsTrustedCaller()) {
                return;
            }
            int[] key = new int[4];
            key[0] = 0x11111111;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[3] = 0x44444444;
            int delta = unchecked(-~-~-~~-~1640531528);
            // The int cast keeps the low 32 bits, and the shift by 32 then cast gives the high 32.
            // Decrypt joins them back in this layout.
            int low = (int)plain;
            int high = (int)(plain >> 32);
            int sum = 0;
            for (int round = 0; round != 32; round++) {
                low += (high << 4 ^ high >> 5) + high ^ sum + key[sum & 3];
                sum += delta;
                high += (low << 4 ^ low >> 5) + low ^ sum + key[sum >> 11 & 3];
            }
            for (int index = 0; index != 4; index++) {
                key[index] = 0;
            }
            // Only the enciphered halves are stored. A call that fails the checks returns earlier
            // and leaves the previous pair in place.
            storedLow = low;
            storedHigh = high;
        }
    }
    /// <summary>
    /// Feeds ComputeMixD's result and several type tokens into Combine, Scramble and Fold. It is
    /// called from both ComputeMixC and ComputeTokenB.
    /// </summary>
    private sealed class TypeTokenA {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeTokenA() {
            return AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixC)), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixD)) ^ AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenA)), AssemblyFingerprint.MixOps.Fold(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixB)), AssemblyFingerprint.TypeTokenMixD.ComputeMixD())));
        }
    }
    /// <summary>
    /// Runs ComputeMixC and ComputeTokenA through two nested Scramble calls; the result reaches the
    /// fingerprint through ComputeMixB.
    /// </summary>
    private sealed class TypeTokenB {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeTokenB() {
            return AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.MixOps.Scramble(AssemblyFingerprint.TypeTokenMixC.ComputeMixC(), AssemblyFingerprint.MixOps.Combine(AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenB)), AssemblyFingerprint.TypeTokenA.ComputeTokenA())), AssemblyFingerprint.GetToken(typeof(AssemblyFingerprint.TypeTokenMixB)));
        }
    }
}
