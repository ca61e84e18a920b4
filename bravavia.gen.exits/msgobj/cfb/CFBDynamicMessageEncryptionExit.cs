/*
 * Pools encryption-exit instances in a shared stack of up to twenty; each holds a transaction
 * code, next location and user ID set through Init. encryptData returns the same array it
 * received, unchanged, and ignores maxLength. EncryptionType reads one static field,
 * ENCRYPTION_NO, shared by all instances.
 */
using System;
using System.Security.Cryptography;
using bravavia.gen.csu.messageobject;

namespace bravavia.gen.exits.msgobj.cfb
{
	public class CFBDynamicMessageEncryptionExit
	{
        public static int UNLIMITED_LENGTH = -2;
        public const byte ENCRYPTION_NO = 0x00;
        public const byte ENCRYPTION_YES = 0x01;

        private static CFBDynamicMessageEncryptionExit[] freeArray = new CFBDynamicMessageEncryptionExit[20];
        private static int countFree = 0;

        /// <summary>
        /// Static, so changing it would alter the type reported by every instance at once.
        /// </summary>
        protected static byte EncryptionTypeFld = ENCRYPTION_NO;

        private String userID = null;

        private String nextLocation = null;

        private String tranCode = null;

        public static CFBDynamicMessageEncryptionExit GetInstance(string newTranCode, string newNextLocation, string newUserid)
        {
            CFBDynamicMessageEncryptionExit temp;
            // The count is checked without the lock and again under it, since another thread may
            // take the last free instance in between. The taken slot is cleared so the pool holds
            // no reference to an instance in use.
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
                        temp = new CFBDynamicMessageEncryptionExit();
                    }
                }
            }
            else
            {
                temp = new CFBDynamicMessageEncryptionExit();
            }
            temp.Init(newTranCode, newNextLocation, newUserid);
            return temp;
        }

        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }

        private CFBDynamicMessageEncryptionExit()
        {
        }

        /// <summary>
        /// Overwrites all three values, so a reused instance keeps nothing from its previous user.
        /// </summary>
        private void Init(string newTranCode, string newNextLocation, string newUserid)
        {
            userID = newUserid;
            nextLocation = newNextLocation;
            tranCode = newTranCode;
        }

		public byte EncryptionType
		{
            get { return EncryptionTypeFld; }
		}

		public byte[] encryptData(byte[] data, int maxLength)
		{
			return (data);
		}
	}
}
