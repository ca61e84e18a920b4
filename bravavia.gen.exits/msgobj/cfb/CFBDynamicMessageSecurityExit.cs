/*
 * Pools security-exit instances in a shared stack of up to twenty; each holds the user ID,
 * password, transaction code and next location given to GetInstance. The security type and the
 * CM-security flag are static fields shared by every instance, set to SECURITY_NO and false.
 * getSecurityToken returns a new empty array whatever maxLength is.
 */
using System;
using bravavia.gen.csu.messageobject;

namespace bravavia.gen.exits.msgobj.cfb
{
	public class CFBDynamicMessageSecurityExit
	{
        public static int UNLIMITED_LENGTH = -2;
        /// <summary>
        /// Security levels: none, standard and enhanced.
        /// </summary>
        public const byte SECURITY_NO = 0x00;
        public const byte SECURITY_STANDARD = 0x01;
        public const byte SECURITY_ENHANCED = 0x02;

        private static CFBDynamicMessageSecurityExit[] freeArray = new CFBDynamicMessageSecurityExit[20];
        private static int countFree = 0;

        protected static byte SecurityTypeFld = SECURITY_NO;
        protected static bool UseCMSecurityFld = false;

        private String userID = null;

		private String password = null;

		private String nextLocation = null;

		private String tranCode = null;

		public static CFBDynamicMessageSecurityExit GetInstance(string newUserid, string newPassword, string newTranCode, string newNextLocation)
		{
            CFBDynamicMessageSecurityExit temp;
            // The count is checked without the lock and again under it, since another thread may
            // take the last free instance in between.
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
                        temp = new CFBDynamicMessageSecurityExit();
                    }
                }
            }
            else
            {
                temp = new CFBDynamicMessageSecurityExit();
            }
            temp.Init(newUserid, newPassword, newTranCode, newNextLocation);
            return temp;
        }

        /// <summary>
        /// The caller must stop using the instance after releasing it, because GetInstance may
        /// return it again. It is dropped when twenty are already free.
        /// </summary>
        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }

        private CFBDynamicMessageSecurityExit()
        {
        }

        /// <summary>
        /// The argument order here is user, password, transaction, location, the same as in
        /// GetInstance. Each value replaces the one left by the previous user.
        /// </summary>
        private void Init(string newUserid, string newPassword, string newTranCode, string newNextLocation)
        {
            userID = newUserid;
            password = newPassword;
            nextLocation = newNextLocation;
            tranCode = newTranCode;
        }

		public byte[] getSecurityToken(int maxLength)
		{
			return (new byte[0]);
		}

		public bool useCMSecurity 
		{
			get { return UseCMSecurityFld; }
		}

		public byte SecurityType
		{
            get { return SecurityTypeFld; }
		}
	}
}
