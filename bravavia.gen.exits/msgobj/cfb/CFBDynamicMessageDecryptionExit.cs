/*
 * Pools decryption-exit instances in a shared stack of up to twenty and reports the decryption
 * type. decryptData hands back the array it was given, unchanged, and ignores maxLength. The type
 * comes from a static field set to DECRYPTION_NO, so all instances report the same value.
 */
using bravavia.gen.csu.messageobject;

namespace bravavia.gen.exits.msgobj.cfb
{
	public class CFBDynamicMessageDecryptionExit
	{
        /// <summary>
        /// -2 marks a length with no limit, the same value the encryption and security exits use.
        /// </summary>
        public static int UNLIMITED_LENGTH = -2;
        public const byte DECRYPTION_NO = 0x00;
        public const byte DECRYPTION_YES = 0x01;

        private static CFBDynamicMessageDecryptionExit[] freeArray = new CFBDynamicMessageDecryptionExit[20];
        private static int countFree = 0;

        protected static byte DecryptionTypeFld = DECRYPTION_NO;

        public static CFBDynamicMessageDecryptionExit GetInstance()
        {
            CFBDynamicMessageDecryptionExit temp;
            // The count is checked again under the lock because another thread may take the last
            // instance in between. The taken slot is cleared.
            if (countFree > 0)
            {
                lock (freeArray)
                {
                    if (countFree > 0)
                    {
                        temp = freeArray[--countFree];
                        freeArray[countFree] = null;
                    }
                    else
                    {
                        temp = new CFBDynamicMessageDecryptionExit();
                    }
                }
            }
            else
            {
                temp = new CFBDynamicMessageDecryptionExit();
            }
            temp.Init();
            return temp;
        }

        /// <summary>
        /// The instance is dropped when twenty are already free.
        /// </summary>
        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }

        private CFBDynamicMessageDecryptionExit()
        {
        }

        private void Init()
        {
        }

        public byte[] decryptData(byte[] data, int maxLength)
        {
            return (data);
        }

        public byte DecryptionType
        {
            get { return DecryptionTypeFld; }
        }
    }
}
