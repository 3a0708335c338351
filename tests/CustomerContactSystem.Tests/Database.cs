using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using NHibernate;
using NHibernate.Cfg;

namespace CustomerContactSystem.Tests
{
    /// <summary>
    /// The site's database, reached with the NHibernate settings and mappings of the site's own web.config,
    /// and by plain parameterised SQL for checks and setup.
    /// </summary>
    public static class Database
    {
        private static readonly Lazy<ISessionFactory> Factory = new Lazy<ISessionFactory>(() =>
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "CustomerContactSystem.slnx"))) dir = dir.Parent;
            var webConfig = XDocument.Load(Path.Combine(dir.FullName, "CustomerContactSystem.WebForms", "web.config"));
            var section = webConfig.Root.Element(XName.Get("hibernate-configuration", "urn:nhibernate-configuration-2.2"));
            return new Configuration().Configure(section.CreateReader()).BuildSessionFactory();
        });

        public static ISession OpenSession()
        {
            return Factory.Value.OpenSession();
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection("Server=127.0.0.1;Database=CustomerContactSystem;Uid=ccs;Pwd=ccs;SslMode=None"))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>Adds a user of the seeded department and group, with the given password, and returns its id.</summary>
        public static int AddUser(string username, string password, bool active)
        {
            return Convert.ToInt32(Scalar("INSERT INTO Users (DepartmentId, UserGroupId, Username, Password, Email, DisplayName, IsActive) " +
                "VALUES (1, 1, @p0, @p1, @p2, @p0, @p3); SELECT LAST_INSERT_ID();", username, password, username + "@ccs.example", active));
        }

        /// <summary>The message the mail stand-in received for that address, or null after five seconds.</summary>
        public static string MailTo(string address)
        {
            for (var i = 0; i < 50; i++)
            {
                foreach (var file in Directory.GetFiles("/tmp/ccs/mail/new"))
                {
                    var text = File.ReadAllText(file);
                    if (text.Contains("To: " + address)) return text;
                }
                System.Threading.Thread.Sleep(100);
            }
            return null;
        }

        public static string Unique(string stem)
        {
            return stem + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
