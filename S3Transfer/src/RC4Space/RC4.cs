/*
 * Implements the RC4 stream cipher, with an MD5-based key and IV derivation in the style of
 * OpenSSL's EVP_BytesToKey. Init builds the permutation from a key. Each Encrypt call then
 * continues the same keystream, so the state carries over between calls, and the same method also
 * decrypts. GetDigest and SetDigest copy that state out to a ReadersDigest and back, so a stream
 * can be paused and resumed on another instance.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace RC4Space
{
    public class RC4
    {
        private int a;
        private int i;
        private int j;
        private int k;
        private int tmp;
        private int[] box;

        /// <summary>
        /// Fills key and iv to their existing lengths from chained MD5 blocks: the first block is
        /// MD5(data+salt) and each later one is MD5(previous+data+salt). A 16-byte key with a
        /// 16-byte iv takes two rounds: the first block fills the key and the second fills the iv.
        /// </summary>
        public void EVP_BytesToKey(byte[] salt, byte[] data, int count,
                                                    byte[] key, byte[] iv)
        {
            int rounds = 0;
            // From the second round on, this leaves room for the 16-byte MD5 digest ahead of data
            // and salt.
            byte[] dx = new byte[(data.Length + 16 + salt.Length)];
            byte[] prev = null;
            int n;

            int key_ix = 0;
            int iv_ix = 0;
            int key_len = key.Length;
            int iv_len = iv.Length;

            do
            {
                MD5 digest = MD5.Create();
                int offset = 0;
                if (rounds++ > 0)
                {
                    prev.CopyTo(dx, 0);
                    offset += prev.Length;
                }
                data.CopyTo(dx, offset);
                offset += data.Length;
                salt.CopyTo(dx, offset);
                offset += salt.Length;

                prev = digest.ComputeHash(dx, 0, offset);
                digest.Dispose();

                n = 0;
                if (key_len > 0)
                {
                    while (true)
                    {
                        if (key_len == 0) break;
                        if (n == prev.Length) break;
                        key[key_ix++] = prev[n];
                        key_len--;
                        n++;
                    }
                }
                // The iv only takes the bytes left in the current block after the key is full.
                if (iv_len > 0 && n != prev.Length)
                {
                    while (true)
                    {
                        if (iv_len == 0) break;
                        if (n == prev.Length) break;
                        iv[iv_ix++] = prev[n];
                        iv_len--;
                        n++;
                    }
                }
            } while (key_len > 0 || iv_len > 0);
        }

        /// <summary>
        /// Key scheduling starts from the identity permutation and swaps each entry with an index
        /// driven by the key. The key must not be empty, because of i % key.Length.
        /// </summary>
        public void Init(byte[] key)
        {
            box = new int[256];
            for (i = 0; i < 256; i++)
            {
                box[i] = i;
            }
            for (j = i = 0; i < 256; i++)
            {
                j = (j + box[i] + key[i % key.Length]) % 256;
                tmp = box[i];
                box[i] = box[j];
                box[j] = tmp;
            }
            // Resetting a and j makes every Init restart the keystream from its beginning.
            a = 0;
            j = 0;
        }

        /// <summary>
        /// Processes the first datalen bytes of data, which must hold at least that many. XOR with
        /// the keystream makes encryption and decryption the same operation.
        /// </summary>
        public byte[] Encrypt(byte[] data, int datalen)
        {
            byte[] result = new byte[datalen];

            for (i = 0; i < datalen; i++)
            {
                a = (a + 1) % 256;
                j = (j + box[a]) % 256;

                tmp = box[a];
                box[a] = box[j];
                box[j] = tmp;

                k = box[(box[a] + box[j]) % 256];

                result[i] = (byte)(data[i] ^ k);
            }

            return result;
        }

        public ReadersDigest GetDigest()
        {
            return new ReadersDigest(a, i, j, k, tmp, box);
        }

        public void SetDigest(ReadersDigest rd)
        {
            this.a = rd.a;
            this.i = rd.i;
            this.j = rd.j;
            this.k = rd.k;
            this.tmp = rd.tmp;
            this.box = new int[256];   // a new instance has no box before Init
            for (int x = 0; x < 256; x++)
            {
                this.box[x] = rd.box[x];
            }
        }
    }

    /// <summary>
    /// A plain snapshot of an RC4 state; box holds its own copy, so later changes to the cipher do
    /// not alter it.
    /// </summary>
    public class ReadersDigest
    {
        public int a;
        public int i;
        public int j;
        public int k;
        public int tmp;
        public int[] box = new int[256];

        public ReadersDigest()
        {
            this.a = 0;
            this.i = 0;
            this.j = 0;
            this.k = 0;
            this.tmp = 0;
        }

        public ReadersDigest(int a, int i, int j, int k, int tmp, int[] box)
        {
            this.a = a;
            this.i = i;
            this.j = j;
            this.k = k;
            this.tmp = tmp;
            for (int x = 0; x < 256; x++)
            {
                this.box[x] = box[x];
            }
        }
    }
}
