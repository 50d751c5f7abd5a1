/*
 * Carries one fighter's per-round state (cards in hand, card library, held cards, hit points and
 * mana) and moves it to and from a ByteBuffer. Each list goes on the wire as a short count
 * followed by its items, in the order hand, library, cards, with hp and mana as two trailing ints;
 * ReadBuff must mirror that order exactly. The lists start empty and ReadBuff appends to them, so
 * decoding into a new instance yields just the received items. ToString prints each list in braces
 * for logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selrifen.NetWorker;

public class BoxerRoundInfo: Bean{
        private List<Card> cardsInHand = new List<Card>(); //手上的牌
        private List<int> cardsInLib = new List<int>(); //牌库里的牌
        private List<int> cards = new List<int>(); //所持有卡牌信息
        private int hp; //当前血量
        private int mana; //当前咒力
                
        public override bool WriteBuff(Selrifen.NetWorker.ByteBuffer buf) {
                // The count is cast to short, so it travels as a 16-bit value that ReadShort reads
                // back before the items.
                WriteShort(buf, (short)cardsInHand.Count);
                for (int i = 0; i < cardsInHand.Count; i++) {
                       // Hand entries are full Card beans, while the two lists below carry plain
                       // ints.
                       WriteBean(buf, cardsInHand[i]); 
                }
                WriteShort(buf, (short)cardsInLib.Count);
                for (int i = 0; i < cardsInLib.Count; i++) {
                       WriteInt(buf, cardsInLib[i]); 
                }
                WriteShort(buf, (short)cards.Count);
                for (int i = 0; i < cards.Count; i++) {
                       WriteInt(buf, cards[i]); 
                }
                WriteInt(buf, hp);
                WriteInt(buf, mana);
                return true;
        }

        public override bool ReadBuff(ByteBuffer buf) {
                // Each loop reads exactly the number of items announced by its count; a count of 0
                // leaves that list empty and moves straight on to the next count.
                int cardsInHandLen = ReadShort(buf);
                for (int i = 0; i < cardsInHandLen; i++) {
                       cardsInHand.Add((Card)ReadBean(buf,"Card")); 
                }
                int cardsInLibLen = ReadShort(buf);
                for (int i = 0; i < cardsInLibLen; i++) {
                       cardsInLib.Add(ReadInt(buf)); 
                }
                int cardsLen = ReadShort(buf);
                for (int i = 0; i < cardsLen; i++) {
                       cards.Add(ReadInt(buf)); 
                }
                hp = ReadInt(buf);
                mana = ReadInt(buf);
                return true;
        }

        public override string ToString() {
                StringBuilder sb = new StringBuilder("[");
                sb.Append("cardsInHand:{");
                for (int i = 0; i < cardsInHand.Count; i++) {
                        sb.Append(cardsInHand[i].ToString()).Append(",");
                }
                // Removes the comma after the last item; for an empty list the last char is '{',
                // so nothing is removed and the text reads "cardsInHand:{}".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("cardsInLib:{");
                for (int i = 0; i < cardsInLib.Count; i++) {
                        sb.Append(cardsInLib[i]).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("cards:{");
                for (int i = 0; i < cards.Count; i++) {
                        sb.Append(cards[i]).Append(",");
                }
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("},");
                sb.Append("hp:" + hp + ",");
                sb.Append("mana:" + mana + ",");
                // Drops the comma left by mana, so hp 30 and mana 2 end the text as
                // "hp:30,mana:2]".
                if (sb[sb.Length - 1] == ',') {
                        sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                return sb.ToString();
        }

        public List<Card> CardsInHand  {
                
                get { return cardsInHand; }
                set { this.cardsInHand = value; }      
        }

        public List<int> CardsInLib  {
                
                get { return cardsInLib; }
                set { this.cardsInLib = value; }      
        }

        public List<int> Cards  {
                
                get { return cards; }
                set { this.cards = value; }      
        }

        public int Hp  {
                
                get { return hp; }
                set { this.hp = value; }      
        }

        public int Mana  {
                
                get { return mana; }
                set { this.mana = value; }      
        }

}
