/*
 * Represents a system user with a department, a group, login details and a set of roles, and
 * answers permission questions from those roles. Roles live in a private HashSet that only AddRole
 * and RemoveRole change, and Roles exposes a read-only view of it. IsSubmitterRefereeOrAdminOver
 * combines the role checks with id comparisons to decide whether this user is the submitter, the
 * referee, or an admin over either of them.
 */
using System.Collections.Generic;
using System.Linq;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class User : Entity
    {
        private readonly ICollection<UserRole> _roles;
        
        public virtual Department Department { get; set; }
        public virtual UserGroup UserGroup { get; set; }
        public virtual string Username { get; set; }
        public virtual string Password { get; set; }
        public virtual string PasswordMatch { get; set; }
        public virtual string Email { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual bool FirstPointOfContact { get; set; }
        public virtual string AreaCovered { get; set; }
        public virtual bool IsActive { get; set; }

        public virtual IEnumerable<UserRole> Roles
        {
            // Select wraps the set in an iterator, so callers cannot cast the result back to a
            // collection and modify it. The view reflects later changes to the set.
            get { return _roles.Select(x => x); }
        }

        public User()
        {
            _roles = new HashSet<UserRole>();
        }

        public virtual bool IsInRole(string roleName)
        {
            // The match is exact and case-sensitive; SingleOrDefault throws
            // InvalidOperationException if two roles carry the same name.
            var role = Roles.SingleOrDefault(r => r.RoleName == roleName);

            return role != null;
        }

        public virtual bool IsInRoleLike(string roleName)
        {
            var role = Roles.ToList();

            // Case-sensitive substring match, so "Admin" matches "System Admin" and any other role
            // name containing it.
            return role.Any(userRole => userRole.RoleName.Contains(roleName));
        }

        public virtual void AddRole(UserRole role)
        {
            // Duplicates are judged by UserRole's equality, which also governs the HashSet itself.
            if (!_roles.Contains(role))
            {
                _roles.Add(role);
            }
        }

        public virtual void RemoveRole(UserRole role)
        {
            _roles.Remove(role);
        }

        public virtual bool IsSubmitterRefereeOrAdminOver(int submittedById, int submittedByGroupId, int submittedByDepartmentId, int currentRefId,
                                                          int currentRefGroupId, int currentRefDepartmentId)
        {
            // Checks run in order and return on the first match. For example, a user with Id 7 in
            // group 3 whose only role is "Group Admin", given submittedById 9 and
            // submittedByGroupId 3, fails the first three checks and passes the group check.
            if (IsInRole("System Admin"))
            {
                return true;
            }

            if (submittedById == Id)
            {
                return true;
            }

            if (currentRefId == Id)
            {
                return true;
            }

            if (IsInRoleLike("Admin"))
            {
                // UserGroup and Department are dereferenced here, so for users with an admin-like
                // role a null one throws NullReferenceException.
                if (submittedByGroupId == UserGroup.Id || currentRefGroupId == UserGroup.Id)
                {
                    return true;
                }

                if (submittedByDepartmentId == Department.Id || currentRefDepartmentId == Department.Id)
                {
                    return true;
                }
            }

            return false;
        }

        protected override void Validate()
        {
            if (Department == null || Department.Id == 0)
            {
                AddBrokenRule(new BusinessRule("Department", "Please select a department!"));
            }

            if (UserGroup == null || UserGroup.Id == 0)
            {
                AddBrokenRule(new BusinessRule("Group", "Please select a group!"));
            }

            if (string.IsNullOrEmpty(Username))
            {
                AddBrokenRule(new BusinessRule("Username", "Username is required!"));
            }

            if (string.IsNullOrEmpty(Password))
            {
                AddBrokenRule(new BusinessRule("Password", "Password is required"));
            }

            // Compared even when Password is empty, so this can add a second rule keyed
            // "Password"; two null values count as matching.
            if (Password != PasswordMatch)
            {
                AddBrokenRule(new BusinessRule("Password", "Passwords do not match"));
            }

            if (string.IsNullOrEmpty(Email))
            {
                AddBrokenRule(new BusinessRule("Email", "Email is required!"));
            }

            if (string.IsNullOrEmpty(DisplayName))
            {
                AddBrokenRule(new BusinessRule("DisplayName", "Display name is required!"));
            }
        }
    }
}
