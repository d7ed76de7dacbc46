/*
 * Scheduled Quartz job that marks operational outdoors as inoperational when their last status is
 * too old or missing, then reports every outdoor it counts as inoperational. Everything runs in
 * one session scope. Outdoors are loaded, and flagged ones get an inoperational record and are
 * saved. The report then goes out as an email (sent, then stored with its result) and/or a stored
 * SMS, depending on configuration. The writes are committed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.Comunication.DAL;
using CalviNor.Comunication.Domain;
using Quartz;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;
using Common.Logging;
using CalviNor.Utils;

namespace CalviNor.RiskManagement.Business
{
    public class CheckOutdoorsInopJob : IJob
    {
        public void Execute(IJobExecutionContext context)
        {
            using (ISessionScope scope = BDManagerBaseClass.GetInstance().NewISessionScope())
            {
                //init vars
                IRiskManagementDAL dao = new RiskManagementDAL(scope);
                ILog logger = LogManager.GetLogger(typeof(CheckOutdoorsInopJob));
                logger.Info("* JOB STARTED: Check inoperational outdoors.");

                IList<Outdoor> outdoors = dao.Outdoor.GetAll();
                // Counts outdoors reported as inoperational: operational ones flagged in this run
                // plus those already not operational, while operational outdoors with a recent
                // status are not counted. It also numbers the lines of largeMessage starting at 1.
                double i = 0;
                // largeMessage is the numbered email list with district and county per outdoor;
                // smallMessage is a semicolon-separated name list for the log and SMS-free
                // summary.
                string largeMessage = "";
                string smallMessage = "";

                foreach (Outdoor outdoor in outdoors)
                {
                    if (outdoor.Operational)
                    {
                        bool needCheck = false;
                        if (outdoor.LastStatus != null)
                        {
                            // Duration() makes the age absolute, so a status that far in the
                            // future also counts as stale. Example: with an interval of 24, a
                            // status 30 hours old gives 30 > 24 and the outdoor is flagged;
                            // exactly 24 hours is not.
                            TimeSpan interval = DateTimeManager.Instance.Now - outdoor.LastStatus.UpdateDate;            
                            double totalHours = interval.Duration().TotalHours;
                            if (totalHours > Domain.Configuration.CurrentConfiguration.CheckOutdoorsInopInterval)
                                needCheck = true;
                        }
                        else
                        {
                            // An outdoor with no status ever recorded is flagged in every run.
                            needCheck = true;
                            logger.Info("Outdoor ainda está inoperacional: " + outdoor.Name + ".");
                        }

                        if (needCheck)
                        {
                            outdoor.AddNewInoperational(new OutdoorInoperational(DateTime.Now, "Inactivado automaticamente."));
                            outdoor.Inoperational = true;
                            i++;
                            largeMessage += " \r\n " + i.ToString() + " - " +
                                                    outdoor.Name + " ( " +
                                                    outdoor.District + ", " +
                                                    outdoor.County + " )";
                            smallMessage += outdoor.Name + "; "; 

                            // Only flagged outdoors are written back; operational outdoors with a
                            // recent status are left untouched.
                            scope.SaveOrUpdate(outdoor);
                        }
                    }

                    else //if not operational
                    {
                        // Outdoors already not operational are counted and listed but neither
                        // modified nor saved.
                        i++;
                        largeMessage += " \r\n " + i.ToString() + " - " +
                                                    outdoor.Name + " ( " +
                                                    outdoor.District + ", " +
                                                    outdoor.County + " )";
                        smallMessage += outdoor.Name + "; "; 
                    }
                }

                logger.Info("Relatório dos painéis inoperacionais: " + i + " of " + outdoors.Count +
                            " (" + smallMessage + ").");

                if (Domain.Configuration.CurrentConfiguration.ReportByEmail)
                {
                    //send email about all the outdoors inoperational
                    double totalOutdoors = Convert.ToDouble(outdoors.Count);
                    
                    string message = "Estado dos painéis de risco de incêndio em " + DateTime.Today.Day + "/" +
                                                        DateTime.Today.Month + "/" + DateTime.Today.Year + " :\r\n";
                    message += "\r\n # Painéis inoperacionais: " + i.ToString();
                    
                    // Skipping the percentage when there are no outdoors avoids 0/0, which as a
                    // double gives NaN rather than throwing.
                    if (outdoors.Count > 0)
                    {
                        double percent = ((double)i / totalOutdoors);
                        // The format multiplies by 100 and pads to two integer digits: 3 of 40
                        // outdoors gives 0.075, shown as 07.50%.
                        message += " ( " + String.Format("{0:00.00%}", percent) + ")";
                    }

                    message += "\r\n # Total de painéis: " + outdoors.Count.ToString();
                    
                    if (i != 0)
                        message += " \r\n\r\n Lista dos painéis que se encontram inoperacionais: " +
                        largeMessage;


                    Email email = new Email(Domain.Configuration.CurrentConfiguration.ReportMail, "Relatório dos painéis de risco de incêndio florestal",
                                                                                        message);
                    // The send result is recorded on the Email entity, which is saved whether or
                    // not sending succeeded.
                    bool emailSuccess = EmailHandler.SendEmailMessage(email.Subject, email.Message, email.Address, email.Attachment);
                    email.SuccessSend = emailSuccess;
                    scope.Save(email);
                }
                if (Domain.Configuration.CurrentConfiguration.ReportBySMS)
                {
                    SMSMessage.SMSMessageTypes type = SMSMessage.SMSMessageTypes.Análise;
                    SMSMessage.SMSPriorityTypes priority = SMSMessage.SMSPriorityTypes.Baixa;
                    String phoneNumber = Domain.Configuration.CurrentConfiguration.ReportPhoneNumber;
                    // Carries only the counts, such as 3 de 40; the SMS is stored through the
                    // scope and is not sent by this method.
                    String message = "Relatorio dos paineis inoperacionais de risco de incendio: " + i + " de " + outdoors.Count + ".";

                    SMSMessage sms = new SMSMessage(type, priority, phoneNumber, message, DateTime.Now);
                    scope.Save(sms);

                }                                                       
                // An exception anywhere above skips this commit.
                scope.CommitAndClose();
           }           
        }
    }
}
