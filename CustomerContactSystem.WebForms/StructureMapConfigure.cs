/*
 * Sets up the global StructureMap ObjectFactory container used by the site. It maps the NHibernate
 * session, the settings, repository and email interfaces to their implementations, and it lists
 * which property types setter injection fills. This is the set of properties that
 * ObjectFactory.BuildUp, as called from the master page's Page_Init, can populate. Configure must
 * run before any BuildUp or resolution call, because Initialize replaces the container's whole
 * configuration.
 */
using CustomerContactSystem.Core.AppServices.Configuration;
using CustomerContactSystem.Core.AppServices.Email;
using CustomerContactSystem.Core.DataAccess.nHibernate;
using CustomerContactSystem.Core.Infrastructure.Configuration;
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using CustomerContactSystem.Core.Infrastructure.Email;
using CustomerContactSystem.Core.Model;
using StructureMap;

namespace CustomerContactSystem.WebForms
{
    public class StructureMapConfigure
    {
        /// <summary>
        ///Configures the StructureMap IOC Container.
        ///For now this is used to configure repository types and services.
        ///Should later be extended to system wide configuration.
        /// </summary>
        public static void Configure()
        {
            ObjectFactory.Initialize(x =>
            {
                // The lambda runs on every resolution, so each ISession is the session bound to
                // the current context at that moment, and a current session must already be bound.
                x.For<NHibernate.ISession>().Use(y => Global.SessionFactory.GetCurrentSession());

                x.For<IApplicationSettings>().Use<WebConfigApplicationSettings>();
                // This is an open generic mapping, so INhibernateRepository<Customer> resolves to
                // NhibernateRepository<Customer>, and the same holds for any entity type.
                x.For(typeof (INhibernateRepository<>)).Use(typeof (NhibernateRepository<>));
                x.For<IEmailService>().Use<SmtpEmailService>();
                // Only properties of the types listed here are injected by BuildUp; a public
                // property of any other type, including a repository for an entity not listed, is
                // left unset.
                x.SetAllProperties(y =>
                {
                    y.OfType<INhibernateRepository<User>>();
                    y.OfType<INhibernateRepository<Customer>>();
                    y.OfType<INhibernateRepository<Department>>();
                    y.OfType<INhibernateRepository<Enquiry>>();
                    y.OfType<INhibernateRepository<EnquiryCategory>>();
                    y.OfType<INhibernateRepository<EnquiryClassification>>();
                    y.OfType<INhibernateRepository<EnquiryClosure>>();
                    y.OfType<INhibernateRepository<EnquiryCommitmentClosure>>();
                    y.OfType<INhibernateRepository<EnquiryCurrentReferral>>();
                    y.OfType<INhibernateRepository<EnquiryDeletion>>();
                    y.OfType<INhibernateRepository<EnquiryFirstReferral>>();
                    y.OfType<INhibernateRepository<EnquiryReferral>>();
                    y.OfType<INhibernateRepository<EnquirySource>>();
                    y.OfType<INhibernateRepository<Rep>>();
                    y.OfType<INhibernateRepository<Tag>>();
                    y.OfType<INhibernateRepository<UserGroup>>();
                    y.OfType<INhibernateRepository<UserRole>>();
                    
                    y.OfType<IApplicationSettings>();
                    y.OfType<IEmailService>();
                });
            });
        }
    }
}
