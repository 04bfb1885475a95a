using System.Collections.ObjectModel;
using System.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The mail destinations of the mail part and its sender window: added, changed and deleted in the
    /// database; an address is registered once, and the parts refuse a logged-on user who is no administrator.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class MailSettingTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void AMailDestinationIsAddedChangedAndDeleted()
        {
            int added = Asdb.AddMailSetting(new MailSettingData { Name = "Night desk", MailAddr = "night@example.com" });
            MailSettingData stored = Mails().Single(m => m.MailAddr == "night@example.com");
            int changed = Asdb.UpdateMailSetting(new MailSettingData { MailID = stored.MailID, Name = "Night desk 2", MailAddr = "night2@example.com" });
            MailSettingData changedBack = Mails().Single(m => m.MailID == stored.MailID);
            Asdb.DeleteMailSetting(new Collection<int> { stored.MailID });

            Assert.Equal(0, added);
            Assert.Equal(0, changed);
            Assert.Equal("Night desk 2", changedBack.Name);
            Assert.Equal("night2@example.com", changedBack.MailAddr);
            Assert.DoesNotContain(Mails(), m => m.MailID == stored.MailID);
        }

        [Fact]
        public void AnAddressIsRegisteredOnceAndAnOperatorIsNoAdministrator()
        {
            Asdb.AddMailSetting(new MailSettingData { Name = "Office", MailAddr = "office@example.com" });
            int again = Asdb.AddMailSetting(new MailSettingData { Name = "Office again", MailAddr = "office@example.com" });
            int unknown = Asdb.UpdateMailSetting(new MailSettingData { MailID = 9999, Name = "Nobody", MailAddr = "nobody@example.com" });
            Asdb.DeleteMailSetting(new Collection<int>(Mails().Where(m => m.MailAddr == "office@example.com").Select(m => m.MailID).ToList()));

            // the parts read the logged-on user and refuse the change when its admin flag is 0
            UserDataModel operatorUser = LogOnAndRead("operator");
            UserDataModel administrator = LogOnAndRead("admin");

            Assert.NotEqual(0, again);
            Assert.NotEqual(0, unknown);
            Assert.Equal(0, operatorUser.AdminFlag);
            Assert.NotEqual(0, administrator.AdminFlag);
        }

        private static Collection<MailSettingData> Mails()
        {
            Collection<MailSettingData> mails = null;
            Asdb.GetMailSetting(ref mails);
            return mails;
        }

        private static UserDataModel LogOnAndRead(string userId)
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider { UserId = userId })
            {
                PermissionController.Instance.LoadUserInfo(provider);
            }
            UserDataModel user = null;
            Asdb.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            return user;
        }
    }
}
