using System;
using System.Runtime.InteropServices;

namespace SetupUtils.Mail
{
  /// <summary>
  /// Программный класс отправки почты посредством MAPI.
  /// </summary>
  public static class MailSender
  {
    private const int MAPI_ORIG = 0; // The original (return) address.
    private const int MAPI_TO = 1;   // A recipient in the primary To: list.
    private const int MAPI_CC = 2;   // A recipient in the Cc: list.
    private const int MAPI_BCC = 3;  // A recipient in the Bcc: list.

    /// <summary>
    /// Decides whether the address list is displayed by the underlying mail system.
    /// </summary>
    private const uint MAPI_DIALOG = 0x00000008;

    /// <summary>
    /// The string is an OLE object in text form.
    /// </summary>
    private const uint MAPI_OLE_STATIC = 0x00000002;

    /// <summary>
    /// Отправка сообщения.
    /// </summary>
    /// <param name="lhSession">Не используется. Должен быть NULL</param>
    /// <param name="handle">HWND The parent window handle.</param>
    /// <param name="lpMessage">Points to the address of a mail message structure. Unless either MAPI_LOGON_UI or MAPI_NEW_SESSION is specified, MAPI takes ownership of the structure and its members; and the caller should not delete any part of it. The structure and all referenced data should be allocated with GMEM_ZEROINIT. It is not necessary to supply values for all members and any members for which values are not supplied should be zero or NULL.</param>
    /// <param name="flFlags">Option flags.</param>
    /// <param name="ulReserved">Reserved; must be 0.</param>
    /// <returns></returns>
    [DllImport("MAPI32.DLL")]
    static extern int MAPISendMail(
      IntPtr lhSession,  // Not used -Should always be NULL
      IntPtr handle,
      ref MapiMessage lpMessage,
      uint flFlags,
      uint ulReserved    // Reserved; must be 0.
    );

    /// <summary>
    /// Отправляет сообщение.
    /// </summary>
    /// <param name="mailToAddr">Адрес получателя письма.</param>
    /// <param name="mailToName">Имя получателя письма.</param>
    /// <param name="mailFromName">Имя отправителя письма.</param>
    /// <param name="mailSubject">Тема письма.</param>
    /// <param name="mailText">Текст письма.</param>
    /// <param name="mailAttachment">Требуемое вложение.</param>
    /// <param name="windowHandle">
    ///   Хендл окна.
    /// </param>
    /// <returns>
    /// Статус отправки.
    /// </returns>
    public static bool Send(
      string mailToAddr,
      string mailToName,
      string mailFromName,
      string mailSubject,
      string mailText,
      string mailAttachment,
      IntPtr windowHandle)
    {
      // Create a new message and fill the various fields
      MapiMessage msg = new MapiMessage();
      // Only one originator and one To recipient are built; the message always carries exactly one
      // recipient.
      MapiRecipDesc recipOrig = new MapiRecipDesc();
      MapiRecipDesc recipTo = new MapiRecipDesc();
      IntPtr ptrAttach = IntPtr.Zero;

      // Recipient orig
      recipOrig.ulRecipClass = 0;
      // The originator gets a display name only, with no address.
      recipOrig.lpszName = mailFromName;

      // Recipient To
      recipTo.ulRecipClass = 1;
      // The "SMTP:" prefix marks the address type for MAPI, so a bare address is given here
      // without it.
      recipTo.lpszAddress = "SMTP:" + mailToAddr;
      recipTo.lpszName = mailToName;

      // Each structure is copied to unmanaged memory because MapiMessage holds raw pointers; all
      // three blocks are freed in the finally below.
      IntPtr ptrRecipOrig = Marshal.AllocHGlobal(Marshal.SizeOf(recipOrig));
      Marshal.StructureToPtr(recipOrig, ptrRecipOrig, false);

      IntPtr ptrRecipTo = Marshal.AllocHGlobal(Marshal.SizeOf(recipTo));
      Marshal.StructureToPtr(recipTo, ptrRecipTo, false);

      // Fill in the fields of the message structure
      msg.lpszSubject = mailSubject;
      msg.lpszNoteText = mailText;
      msg.lpOriginator = ptrRecipOrig;
      msg.nRecipCount = 1;
      msg.lpRecips = ptrRecipTo;


      // Set up an attachment
      if (mailAttachment != null)
      {
        // A null attachment leaves nFileCount at zero and lpFiles at IntPtr.Zero, so no file is
        // sent.
        MapiFileDesc attachment = new MapiFileDesc();

        // uint.MaxValue as the position leaves placement of the attachment in the body to the mail
        // client.
        attachment.nPosition = uint.MaxValue;
        attachment.lpszPathName = mailAttachment;
        ptrAttach = Marshal.AllocHGlobal(Marshal.SizeOf(attachment));
        Marshal.StructureToPtr(attachment, ptrAttach, false);

        msg.nFileCount = 1;
        msg.lpFiles = ptrAttach;
      }


      // Send the message with the dialog window
      int sendMessageStatus = -1;
      try
      {
        // MAPI_DIALOG shows the client's compose window, so the call returns only after the user
        // sends or cancels it.
        sendMessageStatus = MAPISendMail(IntPtr.Zero, windowHandle, ref msg, MAPI_DIALOG, 0);
      }
      finally
      {
        Marshal.FreeHGlobal(ptrRecipOrig);
        Marshal.FreeHGlobal(ptrRecipTo);
        // ptrAttach is allocated only when an attachment was given, so it is freed only then.
        if (mailAttachment != null) Marshal.FreeHGlobal(ptrAttach);
      }
      // MAPI reports success as zero; any other code, including a cancelled dialog, gives false.
      bool status = sendMessageStatus == 0;
      return status;
    }
  }  
}
