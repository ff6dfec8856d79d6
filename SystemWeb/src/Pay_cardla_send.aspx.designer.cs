public partial class Pay_cardla_send {
}
