// Stand-in for FTILemailing.cSMTPEmail (the maker's SMTP mail library): cThreadProcess only constructs it.
namespace FTILemailing
{
    public class cSMTPEmail
    {
        public cSMTPEmail()
        {
        }
    }
}
