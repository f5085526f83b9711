// Stand-in for the CredentialManagement package (Windows Credential Manager through advapi32
// CredRead/CredWrite/CredDelete), which only Windows has. It keeps the credentials of this process in a
// table keyed by target and type.
using System;
using System.Collections.Generic;

namespace CredentialManagement
{
    /// <summary>
    /// Only Generic is defined here, and PersistanceType only has Session. The package's enums also
    /// have domain credential types and the LocalComputer and Enterprise persistence types.
    /// </summary>
    public enum CredentialType { Generic = 1 }

    public enum PersistanceType { Session = 1 }

    public class Credential : IDisposable
    {
        private static readonly Dictionary<string, Credential> Store = new Dictionary<string, Credential>(StringComparer.OrdinalIgnoreCase);

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Description { get; set; }
        public CredentialType Type { get; set; } = CredentialType.Generic;
        public PersistanceType PersistanceType { get; set; } = PersistanceType.Session;

        private string Key => Type + "|" + Target;

        public bool Exists()
        {
            lock (Store) return Target != null && Store.ContainsKey(Key);
        }

        public bool Load()
        {
            lock (Store)
            {
                if (Target == null || !Store.TryGetValue(Key, out var stored)) return false;
                Username = stored.Username;
                Password = stored.Password;
                Description = stored.Description;
                PersistanceType = stored.PersistanceType;
                return true;
            }
        }

        public bool Save()
        {
            if (string.IsNullOrEmpty(Target)) return false;
            lock (Store)
                Store[Key] = new Credential { Target = Target, Username = Username, Password = Password, Description = Description, Type = Type, PersistanceType = PersistanceType };
            return true;
        }

        public bool Delete()
        {
            lock (Store) return Target != null && Store.Remove(Key);
        }

        public void Dispose()
        {
        }
    }
}
