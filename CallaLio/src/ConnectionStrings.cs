namespace CallaLio
{
    /// <summary>
    ///     Class for setting up the connection string.
    ///     Some of attributes are specific for several database servers.
    /// </summary>
    public class ConnectionStrings
    {
        /// <summary>
        ///     Serves as the name of database server.
        /// </summary>
        private string m_sServerName;

        /// <summary> Holds name of a database. </summary>
        private string m_sDatabaseName;

        /// <summary> Holds name of the failover partner server. </summary>
        private string m_sFailoverpartner = "";

        /// <summary> Holds login user name. </summary>
        private string m_sUserId;

        /// <summary> Holds login user password. </summary>
        private string m_sPassword;

        /// <summary> Holds current workstation name. </summary>
        private string m_sWorkstation;

        /// <summary> Holds application name. </summary>
        private string m_sApplicationName = "";

        /// <summary> Holds SQL ConnectionTimeOut value. </summary>
        private int m_iConnectionTimeOut = -1;

        /// <summary> Whether the application uses an encrypted password. </summary>
        private bool m_bEncryptedPassword = false;


        /// <summary>
        ///     This attribute is to define the name of datbase.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return m_sDatabaseName;
            }
            set
            {
                m_sDatabaseName = value;
            }
        }

        /// <summary>
        ///     This attribute is to define the name of database server.
        /// </summary>
        public string DatabaseServer
        {
            get
            {
                return m_sServerName;
            }
            set
            {
                m_sServerName = value;
            }
        }

        /// <summary>
        ///     This attribute is to assign or return password value.
        /// </summary>
        public string Password
        {
            get
            {
                return m_sPassword;
            }
            set
            {
                m_sPassword = value;
            }
        }

        /// <summary>
        ///     This attribute is to asign or return ID user.
        /// </summary>
        public string UserId
        {
            get
            {
                return m_sUserId;
            }
            set
            {
                m_sUserId = value;
            }
        }

        /// <summary>
        ///     This attribute is to asign or return workstation name.
        /// </summary>
        public string WorkstationId
        {
            get
            {
                return m_sWorkstation;
            }
            set
            {
                m_sWorkstation = value;
            }

        }

        /// <summary>
        ///     Set up failover partner parameter.
        /// </summary>
        public string FailoverPartner
        {
            get
            {
                return m_sFailoverpartner;
            }
            set
            {
                m_sFailoverpartner = value;
            }

        }


        /// <summary>
        ///     Setup the application name
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_sApplicationName;
            }
            set
            {
                m_sApplicationName = value;
            }

        }

        /// <summary>
        ///     Setup up the SQL connection timeout value
        /// </summary>
        public int ConnectionTimeOut
        {
            get
            {
                return m_iConnectionTimeOut;
            }
            set
            {
                m_iConnectionTimeOut = value;
            }

        }

        /// <summary>
        ///     Whether to use encrypted password perhaps 
        ///     if password is saved in app.config file.
        /// </summary>
        public bool EncryptedPassword
        {
            get
            {
                return m_bEncryptedPassword;
            }
            set
            {
                m_bEncryptedPassword = value;
            }

        }
    }
}
