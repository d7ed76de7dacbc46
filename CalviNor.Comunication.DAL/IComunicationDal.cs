namespace CalviNor.Comunication.DAL
{
    /// <summary>
    /// The DALs of the communication domain, on one scope.
    /// </summary>
    public interface IComunicationDal
    {
        ISMSMessageDAL SMSMessage { get; set; }
    }
}
