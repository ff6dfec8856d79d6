-- Schema and seed rows of the platform database (MariaDB with sql_mode=MSSQL standing in for SQL Server).
-- Loaded by scripts/db.sh into database gamepay. SQL Server "float" columns are double here.

create table users (
  id int auto_increment primary key,
  userName varchar(50), password varchar(50), name varchar(50), idCard varchar(50), gender varchar(10),
  email varchar(100), tel varchar(50), postCode varchar(20), address varchar(200), siteName varchar(100),
  siteUrl varchar(200), qq_msn varchar(50), bankType varchar(50), bankUser varchar(50), bankCard varchar(50),
  bankAddress varchar(200), problem varchar(100), answer varchar(100), removeMoney double default 0,
  state tinyint(1) not null default 0,
  money decimal(18,2) not null default 0, pay decimal(18,2) not null default 0, notPay decimal(18,2) not null default 0,
  parentId int default 0, regTime datetime, lastIP varchar(50), lastTime datetime, remark varchar(500),
  mobile int default 0, card int default 0, gid int, secretkey char(32), duizhang int default 0, jiesuan int default 0,
  djemail varchar(100), messageboard int
);

create table agent (
  id int auto_increment primary key,
  agentName varchar(50), Name varchar(50), password varchar(50), idCard varchar(50), email varchar(100),
  qq varchar(50), tel varchar(50), postCode varchar(20), address varchar(200), listIP varchar(50), listTime datetime,
  regTime datetime, money double default 0, pay double default 0, notPay double default 0,
  bankType varchar(50), bankUser varchar(50), bankCard varchar(50), bankAddress varchar(200)
);

create table admin (
  id int auto_increment primary key,
  userName varchar(50), password varchar(50), type int default 0, lastIP varchar(50), lastTime datetime,
  `limit` varchar(500), remark varchar(500)
);

create table orders (
  id int auto_increment primary key,
  userID int, gameID int, gameUser varchar(100), orderNo varchar(50), state int default 0, agentstate int default 0,
  clientstate int default 0, status int default 0, price decimal(18,2) default 0, userPrice decimal(18,2) default 0,
  agentPrice decimal(18,2) default 0, sysPrice decimal(18,2) default 0, totoalprice decimal(18,2) default 0,
  ybCount int default 0, description varchar(200), type varchar(50), sendCode varchar(200), createDate datetime,
  qq varchar(50), sendPass varchar(200), errmsg varchar(500),
  key (orderNo)
);

create table games (
  id int auto_increment primary key,
  gameName varchar(50), gameType int, version int, groupid varchar(2000), userID int, sort int default 0,
  host varchar(200), port int, gameKEY varchar(700), Currency varchar(50), yuanbao int default 0,
  gamePath varchar(200), npcName varchar(700), npcCoordinates varchar(700), createDate datetime, jfb int default 0,
  name1 varchar(700), name2 varchar(700), address1 varchar(700), address2 varchar(700), TempletID int default 0
);

create table groups (
  id int auto_increment primary key,
  userID int, groupName varchar(200), sort int default 0, remark varchar(500), QQ varchar(100),
  telphone varchar(100), displaytype int default 0, displaytel int default 0
);

create table shareGame (id int auto_increment primary key, gameID int, groupID int);

create table SysGame (
  id int auto_increment primary key,
  userID int, gameID int, type int, tableName varchar(100), moneyField varchar(100), accountField varchar(100)
);

create table award (id int auto_increment primary key, gameID int, pid int, jiangli int default 0);

create table interface (
  id int primary key,
  pType varchar(50), userName varchar(100), customerID varchar(100), sKey varchar(500), remark varchar(200)
);

create table payList (
  id int primary key,
  pname varchar(50), type int default 0, network varchar(50), parent varchar(50), moneyList varchar(500),
  percentage double default 0, agentPercentage double default 0, cost double default 0, topList int default 0,
  sort int default 0, remark varchar(200)
);

create table UserPayList (id int auto_increment primary key, userId int, pid int, status int default 0, percentage double default 0);

create table ticheng (id int auto_increment primary key, userID int, pID int, percentage double default 0);

create table agentTicheng (id int auto_increment primary key, agentID int, type int, percentage double default 0);

create table messageboard (
  id int auto_increment primary key,
  gameareaid int, gamename varchar(50), gamepassport varchar(50), QQ varchar(50), complaintstype varchar(50),
  detaileddescription text, messagetime varchar(50), userip varchar(50), state int default 0, userid int
);

create table news (
  newsID int auto_increment primary key,
  agentID int default 0, status int default 0, typeID int, title varchar(200), content text, auther varchar(50),
  time datetime
);

create table newstype (id int primary key, type varchar(50), remark varchar(200));

create table Reckoning (
  id int auto_increment primary key, types int, userID int, remark varchar(500), Status int default 0, date datetime
);

create table ClearingRecord (
  id int auto_increment primary key, types int, userID int, bankName varchar(100), bankType varchar(50),
  bankCard varchar(50), payMoney double default 0, remark varchar(500), payDate datetime
);

create table DeductionOrder (
  id int auto_increment primary key, agentID int, userID int, cardCount int default 0, mobileCount int default 0,
  createDate datetime
);

create table SysDeduction (
  id int auto_increment primary key, agentID int, cardCount int default 0, mobileCount int default 0, createDate datetime
);

create table SysConfig (id int primary key, value varchar(2000));

create table Template (
  ID int auto_increment primary key,
  UserId int, TemplateName varchar(50), gametype int, GameName varchar(50), CurrencyType int, CurrencyName varchar(50),
  NPCName varchar(50), NPCCoordinate text, RechargeProportion int default 0, IsPresentation int default 0,
  ShowName int default 0, ScriptName varchar(50), ReProportion int default 0, IsIntegration int default 0,
  InProportion int default 0, name1 varchar(50), address1 varchar(50), name2 varchar(50), address2 varchar(50),
  IsIncentivegift int default 0, Incentivegift text, IsRechargeMoneyGift int default 0, RechargeMoney text,
  IncentiveMonye int default 0, tiqunum int default 0, PresentationType int default 0,
  wyzf text, zfb text, cft text, ltczk text, szxqgk text, szxdfk text, sdykt text, jwykt text, qbk text, ztykt text,
  jyykt text, wmykt text, wyykt text, shykt text, dxczk text, thykt text, wyzfk text, wyqsczk text, gyykt text,
  zyykt text, txykt text, dxzf text, addtime varchar(50)
);

create table TemplateSql (
  id int auto_increment primary key,
  userid int, templatename varchar(50), CurrencyName varchar(50), ReProportion int default 0, databasetype int,
  databasename varchar(50), databaseport int, dbuser varchar(50), dbpassword varchar(50), yselsql text,
  PresentationType int default 0,
  wyzf text, zfb text, cft text, ltczk text, szxqgk text, szxdfk text, sdykt text, jwykt text, qbk text, ztykt text,
  jyykt text, wmykt text, wyykt text, shykt text, dxczk text, thykt text, wyzfk text, wyqsczk text, gyykt text,
  zyykt text, txykt text, dxzf text, gametype int, addtime varchar(50)
);

create table tixian (
  id int auto_increment primary key, userid int, money decimal(18,2) default 0, createtime datetime,
  ischeck int default 0, checktime datetime, shouxufei decimal(18,2) default 0, actmoney decimal(18,2) default 0
);

create table YbState (
  id int auto_increment primary key, state int default 0, createDate datetime, userID int, gameID int,
  gameUser varchar(200), orderNo varchar(200), orderDate datetime, type varchar(100), sendCode varchar(200),
  price double default 0
);

create table P_Card_FaceNo (
  id int auto_increment primary key, pcode varchar(50), cardno varchar(50), facevalue decimal(18,2), faceno varchar(50)
);

-- tables of the BLL classes written later (CompLaintsBLL, LoginLogBLL, SettlementBLL): the models' properties
create table complaints (
  id int auto_increment primary key, type int, userType int, userID int, sendMsg text, sendDate datetime,
  replyMsg text, replyDate datetime
);

create table loginLog (
  id int auto_increment primary key, type int, userID int, lastIP varchar(50), lastTime datetime,
  address varchar(200), remark varchar(500)
);

create table settlement (
  id int auto_increment primary key, types int, userID int, setQty int default 0, setMoney decimal(18,2) default 0,
  remark varchar(500), setDate datetime
);

-- seed rows the code reads but never writes
-- placeholder keys (16 characters, as the card send pages need): the administrator sets the real ones
insert into interface (id, pType, userName, customerID, sKey, remark) values
 (1, '51Card', '', '', 'CHANGEME-KEY-001', '51esales'), (2, 'ralvaTec', '', '', 'CHANGEME-KEY-002', 'RalvaTec'), (3, '15173', '', '', 'CHANGEME-KEY-003', '721k'),
 (4, 'tenpay', '', '', 'CHANGEME-KEY-004', 'TenPay'), (5, 'cardla', '', '', 'CHANGEME-KEY-005', 'cardla'), (6, 'alipay', '', '', 'CHANGEME-KEY-006', 'Alipay'),
 (7, 'bank', '', '', 'CHANGEME-KEY-007', 'chinabank'), (8, '70card', '', '', 'CHANGEME-KEY-008', '70card'), (9, 'reserve9', '', '', 'CHANGEME-KEY-009', ''),
 (10, 'jxpay', '', '', 'CHANGEME-KEY-010', '19pay bank'), (11, 'jxpaycard', '', '', 'CHANGEME-KEY-011', '19pay card'), (12, 'ykpay', '', '', 'CHANGEME-KEY-012', 'Ekapay'),
 (13, 'ips', '', '', 'CHANGEME-KEY-013', 'IPS'), (14, 'kuaibao', '', '', 'CHANGEME-KEY-014', 'kbpay'), (15, 'reserve15', '', '', 'CHANGEME-KEY-015', ''),
 (16, 'vovline', '', '', 'CHANGEME-KEY-016', 'vovline');

insert into payList (id, pname, type, network, parent, moneyList, percentage, agentPercentage, cost, topList, sort, remark) values
 (1, '网银支付', 1, 'wyzf', 'ralvaTec', '10|20|30|50|100|200|500|1000', 85, 5, 95, 0, 23, ''),
 (2, '支付宝', 1, 'zfb', 'alipay', '10|20|30|50|100|200|500|1000', 85, 5, 95, 0, 22, ''),
 (3, '财付通', 1, 'cft', 'tenpay', '10|20|30|50|100|200|500|1000', 85, 5, 95, 0, 21, ''),
 (4, '联通充值卡', 2, 'ltczk', 'ralvaTec', '20|30|50|100|300|500', 80, 5, 90, 0, 20, ''),
 (5, '神州行全国卡', 2, 'szxqgk', 'ralvaTec', '10|20|30|50|100|300|500', 80, 5, 90, 0, 19, ''),
 (6, '神州行地方卡', 2, 'szxdfk', 'ralvaTec', '10|20|30|50|100|300|500', 80, 5, 90, 0, 18, ''),
 (7, '盛大一卡通', 2, 'sdykt', 'ralvaTec', '5|10|15|25|30|35|45|50|100', 80, 5, 90, 0, 17, ''),
 (8, '骏网一卡通', 2, 'jwykt', 'ralvaTec', '5|10|15|20|30|50|100|200|500|1000', 80, 5, 90, 0, 16, ''),
 (9, 'QB卡', 2, 'qbk', 'ralvaTec', '5|10|15|20|30|60|100|200', 80, 5, 90, 0, 15, ''),
 (10, '征途一卡通', 2, 'ztykt', 'ralvaTec', '5|10|15|20|25|30|50|60|68|100|120|180|208|250|300', 80, 5, 90, 0, 14, ''),
 (11, '久游一卡通', 2, 'jyykt', 'ralvaTec', '5|10|20|25|30|50|100', 80, 5, 90, 0, 13, ''),
 (12, '完美一卡通', 2, 'wmykt', 'ralvaTec', '15|30|50|100', 80, 5, 90, 0, 12, ''),
 (13, '网易一卡通', 2, 'wyykt', 'ralvaTec', '10|15|20|30|50', 80, 5, 90, 0, 11, ''),
 (14, '搜狐一卡通', 2, 'shykt', 'ralvaTec', '5|10|15|30|40|100', 80, 5, 90, 0, 10, ''),
 (15, '电信充值卡', 2, 'dxczk', 'ralvaTec', '50|100', 80, 5, 90, 0, 9, ''),
 (16, '天宏一卡通', 2, 'thykt', 'ralvaTec', '5|10|15|30|50|100', 80, 5, 90, 0, 8, ''),
 (17, '5173充值卡', 2, 'wyqsczk', 'ralvaTec', '10|20|30|50|100', 80, 5, 90, 0, 7, ''),
 (18, '光宇一卡通', 2, 'gyykt', 'ralvaTec', '10|20|30|50|100', 80, 5, 90, 0, 6, ''),
 (19, '纵游一卡通', 2, 'zyykt', 'ralvaTec', '10|15|30|50|100', 80, 5, 90, 0, 5, ''),
 (20, '天下一卡通', 2, 'txykt', 'ralvaTec', '6|10|15|30|50|100', 80, 5, 90, 0, 4, ''),
 (21, '短信支付', 3, 'dxzf', 'kuaibao', '1|2|5|10', 50, 5, 60, 0, 3, ''),
 (22, '声讯一卡通', 3, 'wyzfk', '', '10|20|30|50', 50, 5, 60, 0, 2, ''),
 (23, '预留', 3, 'wyzfk', '', '', 0, 0, 0, 0, 1, '');

insert into SysConfig (id, value) values
 (1, '游戏充值平台'), (2, 'http://127.0.0.1:8080/'), (3, '100'), (4, '0'), (5, '0'), (6, '1'), (7, '1'), (8, '0'),
 (11, ''), (13, ''), (14, ''), (15, ''), (16, ''), (17, ''), (18, ''), (19, '3');

insert into newstype (id, type, remark) values (1, '商户公告', ''), (2, '新闻动态', ''), (3, '帮助中心', ''), (4, '系统公告', '');

insert into P_Card_FaceNo (pcode, cardno, facevalue, faceno) values
 ('cardla', 'szxqgk', 10, '10'), ('cardla', 'szxqgk', 30, '30'), ('cardla', 'szxqgk', 50, '50'), ('cardla', 'szxqgk', 100, '100'),
 ('cardla', 'ltczk', 20, '20'), ('cardla', 'ltczk', 50, '50'), ('cardla', 'ltczk', 100, '100'),
 ('cardla', 'dxczk', 50, '50'), ('cardla', 'dxczk', 100, '100');

-- administrator admin / admin888 (MD5, as admin_EditAdmin stores it; the collation compares case-insensitively)
insert into admin (userName, password, type, lastIP, lastTime, `limit`, remark)
 values ('admin', '7fef6171469e80d32c0559f88b377245', 0, '127.0.0.1', now(), '', '');

-- per-day order totals of one month (OrderBLL.GetTimeSatistics; read by admin_TimeStatistics)
delimiter //
create procedure TimeSatistics(in year int, in month int, in MaxDay varchar(2000))
begin
  with recursive d (`天`) as (
    select 1 union all select `天` + 1 from d
    where `天` < char_length(MaxDay) - char_length(replace(MaxDay, ',', '')) + 1)
  select d.`天`,
    cast(ifnull(sum(o.price), 0) as decimal(18,2)) as `订单金额`,
    cast(ifnull(sum(o.userPrice), 0) as decimal(18,2)) as `商户金额`,
    cast(ifnull(sum(o.agentPrice), 0) as decimal(18,2)) as `代理金额`,
    cast(ifnull(sum(o.sysPrice), 0) as decimal(18,2)) as `平台利润`
  from d left join orders o on o.status = 1 and year(o.createDate) = year and month(o.createDate) = month
    and dayofmonth(o.createDate) = d.`天`
  group by d.`天` order by d.`天`;
end //
delimiter ;
