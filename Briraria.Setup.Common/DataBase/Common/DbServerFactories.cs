/*
 * Builds unopened ADO.NET connections to a named database server. DbServerFactories.GetFactory
 * resolves a provider by its invariant name into a DbServerFactory. That factory's CreateServer
 * gives each new DbServer the same provider factory and an optional trace callback. The caller
 * then sets the server's Name and User, and CreateConnection reads both, so they must be set
 * before it is called.
 */
using System;
using System.Data.Common;

namespace Briraria.Setup.Common.DataBase.Common
{
    /// <summary>Пользователь сервера БД.</summary>
    public class DbUser
    {
        public DbUser(String login, String password)
        {
            Login = login;
            Password = password;
        }

        public String Login { get; private set; }
        public String Password { get; private set; }
    }

    /// <summary>Сервер БД: имя сервера, пользователь и соединение с ним.</summary>
    public interface IDbServer
    {
        DbUser User { get; set; }
        DbConnection CreateConnection();
    }

    /// <summary>Сервер БД, доступный через поставщика ADO.NET с данным инвариантным именем.</summary>
    public class DbServer : NamedObject, IDbServer
    {
        private readonly DbProviderFactory _factory;
        private readonly Action<String, Object[]> _trace;

        /// <summary>
        /// trace may be null, in which case CreateConnection skips tracing.
        /// </summary>
        public DbServer(DbProviderFactory factory, Action<String, Object[]> trace)
        {
            _factory = factory;
            _trace = trace;
        }

        public DbUser User { get; set; }

        /// <summary>Соединение поставщика с этим сервером и пользователем; не открывается.</summary>
        public DbConnection CreateConnection()
        {
            // The builder comes from the provider, so that provider's connection string rules
            // interpret the keys "Server", "User Id" and "Password".
            var builder = _factory.CreateConnectionStringBuilder();
            builder["Server"] = Name;
            builder["User Id"] = User.Login;
            // The trace call runs before the password is added, so the traced string holds only
            // the server and the login.
            if (_trace != null)
                _trace("Connection: {0}", new Object[] { builder.ConnectionString });
            builder["Password"] = User.Password;
            var connection = _factory.CreateConnection();
            connection.ConnectionString = builder.ConnectionString;
            return connection;
        }
    }

    /// <summary>Фабрика серверов БД одного поставщика.</summary>
    public class DbServerFactory
    {
        private readonly DbProviderFactory _factory;

        public DbServerFactory(String providerName)
        {
            ProviderName = providerName;
            // DbProviderFactories.GetFactory throws ArgumentException when no provider is
            // registered under that name, so a bad name fails here, when the factory is
            // constructed.
            _factory = DbProviderFactories.GetFactory(providerName);
        }

        public String ProviderName { get; private set; }

        public IDbServer CreateServer(Action<String, Object[]> trace)
        {
            return new DbServer(_factory, trace);
        }
    }

    public static class DbServerFactories
    {
        /// <summary>Фабрика для поставщика, зарегистрированного под этим инвариантным именем.</summary>
        public static DbServerFactory GetFactory(String providerName)
        {
            return new DbServerFactory(providerName);
        }
    }
}
